/*
 * Forwards every delivery operation of the IDeliveryDocStyle interface to a new Delivery instance
 * and returns that instance's result unchanged. Each call creates its own Delivery object, so
 * nothing is kept between calls and no call depends on an earlier one. Arguments such as the
 * session and document identifiers, the document types, the template and the fix settings pass
 * through untouched, so any validation or defaulting happens in Delivery. Exceptions thrown by
 * Delivery reach the caller as they are, because none of these methods catches anything.
 */
using DSLCommon;
using DSLCommon.Utilities;
using System.Collections.Generic;
using System.IO;

namespace Delivery
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls; the only work per call is
    /// allocating a Delivery.
    /// </summary>
    public class DeliveryDocStyle : IDeliveryDocStyle
    {
        public DeliveryDocStyle() { }

        public void DeliverMail(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument)
        {
            new Delivery().DeliverMail(guidSession, guidDocument, documents, templateInfo, fixSettings, mailDocument);
        }

        public void DeliverMailBase(string guidSession, MailDocument mailDocument)
        {
            new Delivery().DeliverMailBase(guidSession, mailDocument);
        }

        public FileData DeliverFile(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            return new Delivery().DeliverFile(guidSession, guidDocument, documents, templateInfo, fixSettings);
        }

        /// <summary>
        /// Returns Delivery's Stream as is; the caller reads and disposes it, since nothing here
        /// wraps or closes it.
        /// </summary>
        public Stream DeliverFileStreaming(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            return new Delivery().DeliverFileStreaming(guidSession, guidDocument, documents, templateInfo, fixSettings);
        }

        /// <summary>
        /// compressedType goes to Delivery unchanged; FileService's own code treats 1 as zip and 0
        /// as no compression.
        /// </summary>
        public void DeliverMail2(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument, int compressedType)
        {
            new Delivery().DeliverMail2(guidSession, guidDocument, documents, templateInfo, fixSettings, mailDocument, compressedType);
        }

        public List<FileData> DeliverFiles(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, int compressedType)
        {
            return new Delivery().DeliverFiles(guidSession, guidDocument, documents, templateInfo, fixSettings, compressedType);
        }

        public string DeliverFileUrl(string guidSession, string guidDocument, DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            return new Delivery().DeliverFileUrl(guidSession, guidDocument, documents, templateInfo, fixSettings);
        }

        public string GetPDF(string guidSession, string guidDocument)
        {
            return new Delivery().GetPDF(guidSession, guidDocument);
        }

        public string ViewFileExplorer(string guidSession, string guidDocument)
        {
            return new Delivery().ViewFileExplorer(guidSession, guidDocument);
        }
    }
}
