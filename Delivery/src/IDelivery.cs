/*
 * Declares the WCF contracts for delivering generated documents. IDelivery sends them by FTP or
 * mail, or returns them as file data, a list, a stream or a URL. It also offers explorer and PDF
 * lookups, document export and mail-configuration administration. IDeliveryDocStyle repeats a
 * subset of those operations under XmlSerializer document-style formatting. Every operation takes
 * a guidSession string as its first argument. The FileGarbage attribute on IDelivery also starts
 * the process-wide temp-file cleanup thread.
 */
using DSLCommon;
using DSLCommon.Utilities;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Delivery
{
    [ServiceContract]
    [Implement.FileGarbage]
    public interface IDelivery
    {
        [OperationContract]
        void DeliverFTP(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, SellaRix.ConnectionSettings connectionSettings);

        [OperationContract]
        void DeliverMail(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument);

        /// <summary>
        /// Takes the same inputs as DeliverMail plus an integer compressedType.
        /// </summary>
        [OperationContract]
        void DeliverMail2(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument, int compressedType);

        [OperationContract]
        FileData DeliverFile(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        /// <summary>
        /// Takes compressedType like DeliverMail2, but returns a list of FileData instead of
        /// mailing the documents.
        /// </summary>
        [OperationContract]
        List<FileData> DeliverFiles(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, int compressedType);

        /// <summary>
        /// A Stream return lets WCF stream the body, which only takes effect when the binding uses
        /// a streamed transfer mode.
        /// </summary>
        [OperationContract]
        System.IO.Stream DeliverFileStreaming(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        [OperationContract]
        string DeliverFileUrl(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        /// <summary>
        /// Receives only the session and the mail, with no document array, template or fix
        /// settings.
        /// </summary>
        [OperationContract] 
        void DeliverMailBase(string guidSession, MailDocument mailDocument);

        [OperationContract]
        string ViewFileExplorer(string guidSession, string guidDocument);

        [OperationContract]
        string GetPDF(string guidSession, string guidDocument);

        [OperationContract]
        string SetFileExplorer(string guidSession, string guidDocument, string pathFile);

        [OperationContract]
        string ExportDocuments(string guidSession, List<string> guidDocuments);

        [OperationContract]
        string GetDocumentsSelectedDoctosDigitales(string guidSession, List<string> guidDocuments, int option);

        #region "Procesos de admin Delivery"

        [OperationContract]
        List<MailConfigsMailConfig> GetMailConfig(string guidSession);

        /// <summary>
        /// The SaveType value selects New, Modify or Delete for conToSave, and the bool reports the
        /// outcome.
        /// </summary>
        [OperationContract]
        bool SaveMailConfig(string guidSession,  MailConfigsMailConfig conToSave, SaveType saveType);

        #endregion
    }

    [ServiceContract]
    [XmlSerializerFormat(Style = OperationFormatStyle.Document)]
    public interface IDeliveryDocStyle
    {
        [OperationContract]
        void DeliverMail(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument);

        [OperationContract]
        void DeliverMailBase(string guidSession, MailDocument mailDocument);

        [OperationContract]
        FileData DeliverFile(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        [OperationContract]
        System.IO.Stream DeliverFileStreaming(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        [OperationContract]
        void DeliverMail2(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument, int compressedType);

        [OperationContract]
        List<FileData> DeliverFiles(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, int compressedType);

        [OperationContract]
        string DeliverFileUrl(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings);

        [OperationContract]
        string GetPDF(string guidSession, string guidDocument);

        [OperationContract]
        string ViewFileExplorer(string guidSession, string guidDocument);
    }

    /// <summary>
    /// Explicit numeric values keep the wire values stable, and NA = 0 is the value an unset field
    /// gets.
    /// </summary>
    [DataContract]
    public enum TipoDocumentoFDD
    {
        [EnumMember]
        NA = 0,
        [EnumMember]
        Comprobante = 1,
        [EnumMember]
        OtrosDocumentos = 2,
        [EnumMember]
        Retencion = 3,
        [EnumMember]
        ContElectronica = 4,
    }
}
