/*
 * Builds and delivers stored documents: it sends them by FTP or mail, returns them as Base64 data
 * or a stream, or writes them into the configured temporary directory and returns a URL to them.
 * Nearly every public method first calls SessionLoad, which fetches the caller's ObSession and
 * authorizes the Feature GUID of that public method. It then either hands the document GUID, the
 * session's GuidDSL and the requested types to a FileService, or reads metadata straight from
 * storage. The storage backend is chosen by comparing getActualStorageName with "Lucene". Export
 * methods gather files recursively through getListToDeliver and zip them with FileService.GetZip,
 * and failures go to DSLErrorHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using DigitalStorage;
using DigitalStorage.Documents;
using DSLCommon;
using DSLCommon.Utilities;
using SaciEntities.Sessions;
using SaciEntities.Sessions.Etc;
using SaciReferences.ConfigurationServices;
using SaciReferences.SecurityService;
using SaciReferences.SessionsServices;
using ConfigurationManagement;
using StorageBaseEntities;

namespace Delivery
{
    public class Delivery : IDelivery
    {
        /// <summary>
        /// Session service client created once in the constructor. SessionLoad reads the ObSession
        /// for a session GUID through it.
        /// </summary>
        ISessionServices _sessionService;
        /// <summary>
        /// Configuration client that every method reads the "temporally" directory and the
        /// "temporallyUri" base from, under Saci/AppSettings.
        /// </summary>
        ConfigurationClient _config;
        /// <summary>
        /// Company key passed to StorageTypeList.getActualStorageName to learn which storage
        /// backend holds this company's documents.
        /// </summary>
        const string STR_COMPANY = "company";
        const string STR_SESSION = "session";
        /// <summary>
        /// Constructor de la clase Delivery
        /// </summary>
        public Delivery()
        {
            // Both clients live as long as this instance and are shared by every call made on it.
            _config = new ConfigurationClient();
            _sessionService = new SessionServicesClient();
        }

         #region Interfaz pública
        /// <summary>
        /// The Feature GUID on each public method is read back by reflection in SessionLoad or
        /// inline, and passed to SecurityServicesClient.Authorize as the permission to check.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public void DeliverFTP(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, SellaRix.ConnectionSettings connectionSettings)
        {
            // String literals are interned, so each lock("0") in this class takes the same
            // monitor, and these delivery methods run one at a time across all instances.
            lock ("0")
            {
                try
                {
                    // Working directory for generated files, passed on to FileService.
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");

                    Guid guidDocumentTmp;

                    // A missing document GUID is replaced by a fresh one, while a malformed
                    // non-empty string makes the Guid constructor throw a FormatException, which
                    // lands in the catch below.
                    if (string.IsNullOrEmpty(guidDocument))
                    {
                        guidDocumentTmp = Guid.NewGuid();
                    }
                    else
                    {
                        guidDocumentTmp = new Guid(guidDocument);
                    }
                    // Loads the session and checks the permission in one step. Any failure there
                    // comes back as an ExceptionDSL with code 12401.
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());

                    // FileService receives the document GUID, the company GuidDSL taken from the
                    // session and the requested output types.
                    FileService fileService = new FileService(
                        guidDocumentTmp,
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList()
                    );
                    // Produces a single FileData, the bytes plus a name, shaped by the template
                    // and fix settings.
                    FileData deliveryFile = fileService.GetDocumentToDeliver(temporally, fixSettings, templateInfo, guidSession);

                    FtpService deliveryService = new FtpService();
                    // Uploads that one file with the caller's connection settings.
                    deliveryService.Deliver(deliveryFile, connectionSettings);
                }
                catch (Exception ex)
                {
                    // Errors are not returned to the caller here: a void method simply ends if
                    // HandleError returns.
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
            }
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public void DeliverMail(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument)
        {
            lock ("0")
            {
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                    // Unlike DeliverFTP, the string is converted through GuidHandler.GetGuid
                    // instead of the inline empty-or-parse branch.
                    Guid guidDocumentTmp = GuidHandler.GetGuid(guidDocument);
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                                        
                    FileService fileService = new FileService(
                        guidDocumentTmp, 
                        session.ControlTagSaci.GuidDSL, 
                        documents.ToList() 
                    );
                    // One generated file is attached to the caller's MailDocument and sent.
                    FileData deliveryFile = fileService.GetDocumentToDeliver(temporally, fixSettings, templateInfo, guidSession);

                    MailService deliveryService = new MailService();
                    deliveryService.Deliver(deliveryFile, mailDocument);
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
            }
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public void DeliverMail2(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, MailDocument mailDocument, int compressedType)
        {
            lock ("0")
            {
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                    Guid guidDocumentTmp = GuidHandler.GetGuid(guidDocument);
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());

                    FileService fileService = new FileService(
                        guidDocumentTmp,
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList()
                    );
                    // Asks for a list of files instead of one. compressedType is passed through
                    // unchanged to control how GetDocumentsToDeliver packages them.
                    List<FileData> deliveryFiles = fileService.GetDocumentsToDeliver(temporally, fixSettings, templateInfo, guidSession, compressedType);

                    MailService deliveryService = new MailService();
                    // All files go out in a single mail.
                    deliveryService.Deliver(deliveryFiles.ToArray(), mailDocument);
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
            }
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public FileData DeliverFile(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            // Starts as an empty FileData, so if HandleError returns after a failure, the caller
            // receives this empty object rather than null.
            FileData result = new FileData();
            lock ("0")
            {
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");

                    Guid guidDocumentTmp;
                    if (string.IsNullOrEmpty(guidDocument))
                    {
                        guidDocumentTmp = Guid.NewGuid();
                    }
                    else
                    {
                        guidDocumentTmp = new Guid(guidDocument);
                    }
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                    FileService fileService = new FileService(
                        guidDocumentTmp, 
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList() 
                    );
                    result = fileService.GetDocumentToDeliver(temporally, fixSettings, templateInfo, guidSession);
                    // The bytes are moved into a Base64 string and the raw array is cleared, so
                    // only the text form travels back to the caller.
                    result.FileContentB64 = Convert.ToBase64String(result.FileContent);
                    result.FileContent = null;
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
                return result;
            }
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public List<FileData> DeliverFiles(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings, int compressedType)
        {
            // Stays null if generation fails before assignment, and that null is returned when
            // HandleError does not throw.
            List<FileData> result = null;
            lock ("0")
            {
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");

                    Guid guidDocumentTmp;
                    if (string.IsNullOrEmpty(guidDocument))
                    {
                        guidDocumentTmp = Guid.NewGuid();
                    }
                    else
                    {
                        guidDocumentTmp = new Guid(guidDocument);
                    }
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());

                    FileService fileService = new FileService(
                        guidDocumentTmp,
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList()
                    );
                    result = fileService.GetDocumentsToDeliver(temporally, fixSettings, templateInfo, guidSession, compressedType);
                    // Each file is converted in place in the same way as DeliverFile: the Base64
                    // text is filled in and the raw bytes are dropped.
                    for (int i = 0; i < result.Count; i++)
                    {
                        result[i].FileContentB64 = Convert.ToBase64String(result[i].FileContent);
                        result[i].FileContent = null;
                    }
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
                return result;
            }
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public Stream DeliverFileStreaming(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            // Only its FileContent is used, and it is wrapped in a MemoryStream.
            DSLCommon.Utilities.FileData result = new DSLCommon.Utilities.FileData();
            lock ("0")
            {
                // Null is returned when any step fails and HandleError returns.
                Stream resultStream = null;
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");

                    // Defaults to a fresh GUID and is overwritten only when the caller supplies
                    // one, which gives the same outcome as the if/else used elsewhere.
                    Guid guidDocumentTmp = Guid.NewGuid();
                    if (!string.IsNullOrEmpty(guidDocument))
                    {
                        guidDocumentTmp = new Guid(guidDocument);
                    }
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                    FileService fileService = new FileService(
                        guidDocumentTmp,
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList()
                    );
                    result = fileService.GetDocumentToDeliver(temporally, fixSettings, templateInfo, guidSession);
                    // The stream wraps the generated byte array directly, positioned at its start.
                    resultStream = new MemoryStream(result.FileContent);

                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
                return resultStream;
            }
        }
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string DeliverFileUrl(string guidSession, string guidDocument, DSLCommon.DocumentType[] documents, TemplateInfo templateInfo, FixSettings fixSettings)
        {
            // Returned empty when nothing was generated or an error occurred.
            string result = string.Empty;
            // This method locks on its local string and does not share the "0" monitor used by the
            // other delivery methods.
            lock (result)
            {
                try
                {
                    string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                    // The HTTP port comes from a separate Config source and is substituted into
                    // the "[port]" token of temporallyUri. For example, port 8080 turns "[port]"
                    // into "8080" while the rest of the base stays as configured.
                    string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                    string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                    temporallyUri = temporallyUri.Replace("[port]", port);

                    Guid guidDocumentTmp;
                    if (string.IsNullOrEmpty(guidDocument))
                    {
                        guidDocumentTmp = Guid.NewGuid();
                    }
                    else
                    {
                        guidDocumentTmp = new Guid(guidDocument);
                    }
                    ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());

                    FileService fileService = new FileService(
                        guidDocumentTmp, 
                        session.ControlTagSaci.GuidDSL,
                        documents.ToList());

                    //Siempre genera un nombre distinto para el archivo
                    templateInfo.OutputFileName = DateTime.Now.Ticks.ToString().Replace("-", "");  
                    
                    FileData deliveryFile = fileService.GetDocumentToDeliver(temporally, fixSettings, templateInfo, guidSession);
                    // No URL is produced when generation returned nothing or no bytes.
                    if (deliveryFile != null && deliveryFile.FileContent != null)
                    {
                        // An existing file with the same name is left as it is, and the URL points
                        // to that existing file.
                        if (!File.Exists(Path.Combine(temporally, deliveryFile.FileName)))
                        {
                            File.WriteAllBytes(Path.Combine(temporally, deliveryFile.FileName), deliveryFile.FileContent);
                        }
                        // Passing the string through Uri escapes any unsafe characters in the file
                        // name before it is returned.
                        result = new Uri(temporallyUri + deliveryFile.FileName).AbsoluteUri;
                    }
                    
                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
                return result;
            }
        }
        #endregion

        #region Envio de Correos
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public void DeliverMailBase(string guidSession,MailDocument mailDocument)
        {
            lock ("0")
            {
                try
                {
                    // Obtiene el GuidFeature, es decir, la clave del permiso que se debe revisar
                    string guidFeature = GuidFeatureAttribute.Get(MethodInfo.GetCurrentMethod().GetCustomAttributes(typeof(FeatureAttribute), true));

                    // This method checks permission only and does not load the session, because
                    // sending a ready-made mail needs nothing from it.
                    new SecurityServicesClient().Authorize(guidSession, new Guid(guidFeature));

                    MailService service = new MailService();
                    // The false argument is passed straight to MailService.Deliver.
                    service.Deliver(mailDocument, false);

                }
                catch (Exception ex)
                {
                    DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
                }
            }
        }

        /// <summary>
        /// Not wrapped in the "0" lock, so it may run at the same time as the delivery methods.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public List<MailConfigsMailConfig> GetMailConfig(string guidSession)
        {
            List<MailConfigsMailConfig> result = null;
            try
            {
                string guidFeature = GuidFeatureAttribute.Get(MethodInfo.GetCurrentMethod().GetCustomAttributes(typeof(FeatureAttribute), true));
                new SecurityServicesClient().Authorize(guidSession, new Guid(guidFeature));

                // Mail settings come from a cache. When the authorization or the read fails,
                // result stays null.
                result = new Utilities.MailConfigSettings().GetConfigurationFromCache();
                // Sorts by mailService and then by servername, so callers get a stable listing
                // order.
                result = result.OrderBy(x => x.mailService).ThenBy(n => n.servername).ToList();
            }
            catch (Exception ex)
            {
                DSLCommon.DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }

            return result;
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public bool SaveMailConfig(string guidSession, MailConfigsMailConfig conToSave, SaveType saveType)
        {
            try
            {
                string guidFeature = GuidFeatureAttribute.Get(MethodInfo.GetCurrentMethod().GetCustomAttributes(typeof(FeatureAttribute), true));
                new SecurityServicesClient().Authorize(guidSession, new Guid(guidFeature));

                // The return value of SaveProvider is the answer. False is returned only when an
                // exception reaches the catch and HandleError returns.
                return new Utilities.MailConfigSettings().SaveProvider(conToSave, saveType);
            }
            catch (Exception ex)
            {
                DSLCommon.DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return false;
        }
        #endregion


        /// <summary>
        /// Writes the stored body of one document into the temporary directory and returns its URL.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string ViewFileExplorer(string guidSession, string guidDocument)
        {
            string result = string.Empty;
            try
            {
                string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                // The same "[port]" substitution as in DeliverFileUrl, applied to the base URL
                // that the file name is appended to.
                string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                temporallyUri = temporallyUri.Replace("[port]", port);
                Guid guidDocumentTmp;
                if (string.IsNullOrEmpty(guidDocument))
                {
                    guidDocumentTmp = Guid.NewGuid();
                }
                else
                {
                    guidDocumentTmp = new Guid(guidDocument);
                }
                ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());


                Metadata metaDocument = new Metadata();
                // For Lucene storage, metadata is read by document GUID and company GuidDSL. Any
                // other backend is queried through DigitalStorage with the session GUID.
                if (StorageTypeList.getActualStorageName(session.ControlTagSaci.GuidDSL, STR_COMPANY, false).Equals("Lucene"))
                {
                    metaDocument = new DocumentMetaData(guidDocumentTmp, session.ControlTagSaci.GuidDSL).GetMetadata();
                }
                else
                {
                    metaDocument = new DigitalStorage.DigitalStorage().GetMetadata(session.Guid, guidDocumentTmp.ToString());
                }
                if (metaDocument != null)
                {
                    // Serializing and then deserializing turns the generic Document payload of the
                    // metadata into a typed Document.
                    Document document = Serializer.DeserializeObject<Document>(Serializer.SerializeObject(metaDocument.Document));
                    if (document != null)
                    {
                        // The name uses the caller's string as given, not guidDocumentTmp,
                        // followed by the lowercased document type as the extension.
                        string fileName = guidDocument + "." + document.Type.ToString().ToLower();
                        Byte[] file = null;
                        // Images and PDFs are stored as a Base64 string in Body, so they are
                        // decoded back to bytes. Other types are written as their serialized text
                        // in UTF-8.
                        if (metaDocument.Type == MetadataType.Imagen || document.Type == DocumentType.PDF)
                        {
                            file = System.Convert.FromBase64String(Serializer.DeserializeObject<string>(Serializer.SerializeObject(document.Body)));
                        }
                        else
                        {
                            var strDoc = Serializer.SerializeObject(document.Body);
                            file = new System.Text.UTF8Encoding().GetBytes(strDoc);  

                        }
                        // Overwrites any file of the same name in the temporary directory.
                        System.IO.File.WriteAllBytes(Path.Combine(temporally, fileName), file);
                        result = string.Format(temporallyUri + "{0}", fileName);
                    }
                }
                else
                {
                    // Missing metadata is reported as error 12102, which the catch below passes to
                    // HandleError.
                    throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12102").SaciMessage, "12102", new Exception("12102"));
                }
                
            }
            catch (Exception ex)
            {
                DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Returns a URL to a PDF for the document. It first looks for a linked acknowledgment PDF
        /// and, when none is found, generates a PDF of the document itself through DeliverFileUrl.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string GetPDF(string guidSession, string guidDocument)
        {
            string result = string.Empty;
            try
            {
                string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                temporallyUri = temporallyUri.Replace("[port]", port);
                Guid guidDocumentTmp = DSLCommon.Utilities.GuidHandler.GetGuid(guidDocument);
                ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                
                // Set only when the acknowledgment PDF was written. This flag decides whether the
                // second phase generates a PDF.
                var documentSetsbyAcuse = false;
                // Errors in this acknowledgment lookup are only logged through WriteError, so the
                // method still falls back to generating the PDF.
                try
                {
                    IDigitalStorage storage = new DigitalStorage.DigitalStorage();
                    Metadata acuse = new Metadata();
                    if (StorageTypeList.getActualStorageName(session.ControlTagSaci.GuidDSL, STR_COMPANY, false).Equals("Lucene"))
                    {
                        // Searches for documents whose guidReference is this document and whose
                        // type is Other. The first hit names the acknowledgment.
                        QueryViewerRows queryRows = storage.SearchDocument(session.ControlTagSaci.GuidDSL, "\"guidReference:" + guidDocument + "\" \"type:Other\"");
                        if (queryRows.rows.Count() > 0)
                        {
                            // The first search row is resolved to metadata, and its GuidDocument
                            // is then loaded as the acknowledgment.
                            acuse = new DocumentMetaData(new Guid(new DocumentMetaData(guidDocumentTmp, session.ControlTagSaci.GuidDSL).GetMetadata(queryRows.rows.First()).GuidDocument), session.ControlTagSaci.GuidDSL).GetMetadata();
                        }
                        // acuse starts as an empty Metadata, so this check passes even when the
                        // search found nothing. The PDF test below then decides.
                        if (acuse != null)
                        {
                            Document acu = Serializer.DeserializeObject<Document>(Serializer.SerializeObject(acuse.Document));
                            // Only a PDF counts as an acknowledgment here. Any other type leaves
                            // documentSetsbyAcuse false.
                            if (acu != null && acu.Type == DocumentType.PDF)
                            {
                                // The file is named after the requested document, not the
                                // acknowledgment, so later calls for the same document overwrite
                                // it.
                                string fileName = guidDocument + "." + acu.Type.ToString().ToLower();
                                Byte[] file = null;
                                file = System.Convert.FromBase64String(Serializer.DeserializeObject<string>(Serializer.SerializeObject(acu.Body)));
                                System.IO.File.WriteAllBytes(Path.Combine(temporally, fileName), file);
                                result = string.Format(temporallyUri + "{0}", fileName);
                                documentSetsbyAcuse = true; 
                            } 
                        }
                    }
                    else
                    {
                        var documentRefs = storage.GetDocumentRefs(guidSession, guidDocument);
                        if (documentRefs.Count > 0)
                        {
                            // Defaults to the first reference.
                            var guidBusqueda = documentRefs[0].Guid.ToString();
                            IDigitalStorage storageDS = new DigitalStorage.DigitalStorage();
                            // Each reference whose comment contains "Declaracion PDF" replaces the
                            // choice, so the last such reference wins. For example, with refs A, B
                            // and C where only B and C match, C is loaded.
                            foreach (var docRef in documentRefs)
                            {
                                if (docRef.Comment.Contains("Declaracion PDF"))
                                {
                                    guidBusqueda = docRef.Guid;
                                }
                            }
                            // Metadata is read with the session GUID on this backend, whereas the
                            // Lucene branch uses the company GuidDSL.
                            acuse = storageDS.GetMetadata(session.Guid, guidBusqueda.ToString());
                        }
                        if (acuse != null)
                        {
                            Document acu = Serializer.DeserializeObject<Document>(Serializer.SerializeObject(acuse.Document));
                            if (acu != null && acu.Type == DocumentType.PDF)
                            {
                                string fileName = guidDocument + "." + acu.Type.ToString().ToLower();
                                Byte[] file = null;
                                file = System.Convert.FromBase64String(Serializer.DeserializeObject<string>(Serializer.SerializeObject(acu.Body)));
                                System.IO.File.WriteAllBytes(Path.Combine(temporally, fileName), file);
                                result = string.Format(temporallyUri + "{0}", fileName);
                                documentSetsbyAcuse = true;
                            } 
                        } 
                    }
                    
                }
                catch (Exception ex)
                {
                    DSLCommon.DSLErrorHandler.WriteError(ex, MethodInfo.GetCurrentMethod().Name);
                    // Any failure above means no acknowledgment was found, so the fallback runs.
                    documentSetsbyAcuse = false;

                }
                try
                {
                    if (!documentSetsbyAcuse)
                    {
                        // Fallback template: an uncanceled, non-preview Ingreso Comprobante for
                        // the session's company, with empty folio, series and file names.
                        TemplateInfo template = new TemplateInfo();
                        FixSettings fixSettings = new FixSettings();
                        DSLCommon.DocumentType[] docType = new DSLCommon.DocumentType[1] { DocumentType.PDF };
                        template.CompanyName = session.Company;
                        template.Folio = "";
                        template.ImagenCBB = "";
                        template.IsCanceled = false;
                        template.IsCopy = false;
                        template.IsPreview = false;
                        template.Serie = "";
                        template.TipoDocumento = DocumentTypeCFD.Ingreso;
                        template.TipoDocumentoFDD = TipoDocumentoFDD.Comprobante;
                        template.OutputFileName = "";
                        template.TemplateFileName = "";
                        fixSettings.Namespaces = "";
                        fixSettings.SchemaLocations = "";
                        // The fixes are turned off and the namespace and schema lists are left
                        // empty.
                        fixSettings.ApplyFixes = false;
                        fixSettings.RemoveBlanks = false;
                        // DeliverFileUrl loads the session and authorizes again with its own
                        // Feature GUID, and handles its own errors by returning an empty string.
                        result = DeliverFileUrl(session.Guid, guidDocument, docType, template, fixSettings);
                    }


                }
                catch (Exception ex)
                {
                    DSLCommon.DSLErrorHandler.WriteError(ex, MethodInfo.GetCurrentMethod().Name);
                }
               
            }
            catch (Exception ex)
            {
                DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Copies a file that already sits in the temporary directory under a GUID-based name and
        /// returns its URL.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string SetFileExplorer(string guidSession, string guidDocument, string pathFile)
        {
            string result = string.Empty;
            try
            {
                string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                temporallyUri = temporallyUri.Replace("[port]", port);
                Guid guidDocumentTmp;
                if (string.IsNullOrEmpty(guidDocument))
                {
                    guidDocumentTmp = Guid.NewGuid();
                }
                else
                {
                    guidDocumentTmp = new Guid(guidDocument);
                }
                ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                // Both paths are made absolute, and the directory gets exactly one trailing
                // separator. That way only files inside temporally pass: with temporally at "tmp",
                // a path under "tmp2" is rejected. The comparison ignores case.
                if (File.Exists(pathFile) && Path.GetFullPath(pathFile).StartsWith(Path.GetFullPath(temporally).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    FileInfo fileInfo = new FileInfo(pathFile);
                    // The new name is the GUID plus the original extension in lowercase. With no
                    // guidDocument, a fresh GUID is used.
                    string fileName = guidDocumentTmp.ToString() + fileInfo.Extension.ToLower();

                    Byte[] file = File.ReadAllBytes(pathFile);
                    File.WriteAllBytes(Path.Combine(temporally, fileName), file);
                    result = string.Format(temporallyUri + "{0}", fileName);
                }
                else
                {
                    // A missing file or one outside the directory is reported as error 12102.
                    throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12102").SaciMessage, "12102", new Exception("12102"));
                }

            }
            catch (Exception ex)
            {
                DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Zips the listed documents themselves (option 0), together with any acknowledgments that
        /// getListToDeliver follows, and returns one URL.
        /// </summary>
        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string ExportDocuments(string guidSession, List<string> guidDocuments)
        {
            string result = string.Empty;
            try
            {
                string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                temporallyUri = temporallyUri.Replace("[port]", port);
                List<FileData> fileDataList = new List<FileData>();

                ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                // Per-document failures are logged inside getListToDeliver and skipped, so the zip
                // may hold fewer files than the GUIDs requested.
                fileDataList.AddRange(getListToDeliver(session.ControlTagSaci.GuidDSL, guidDocuments, 0));

                // The zip is written under a bare GUID with no extension.
                string fileName = System.Guid.NewGuid().ToString();
                // When no file could be gathered, nothing is written and the empty string is
                // returned.
                if (fileDataList.Count() > 0)
                {
                    Byte[] zipFile = FileService.GetZip(fileDataList);
                    System.IO.File.WriteAllBytes(Path.Combine(temporally, fileName), zipFile);
                    result = string.Format(temporallyUri + "{0}", fileName);
                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        [Feature("E6364B6C-56C2-4B24-8E62-74885E9F4550")]
        public string GetDocumentsSelectedDoctosDigitales(string guidSession, List<string> guidDocuments, int option)
        {
            string result = string.Empty;
            try
            {
                string temporally = (string)_config.GetValue("Saci", "AppSettings", "temporally");
                string port = new Config(false).GetValueToString("ConfigurationClient", "SaciClient", "SaciHttpPort");
                string temporallyUri = (string)_config.GetValue("Saci", "AppSettings", "temporallyUri");
                temporallyUri = temporallyUri.Replace("[port]", port);
                List<FileData> fileDataList = new List<FileData>();

                ObSession session = SessionLoad(guidSession, MethodInfo.GetCurrentMethod());
                // option selects what is gathered for each GUID. The meaning of 0 to 3 is
                // described at getListToDeliver.
                fileDataList.AddRange(getListToDeliver(session.ControlTagSaci.GuidDSL, guidDocuments, option));

                // The name is the current date as yyyyMMdd, then "_DoctosDigitales_", then a new
                // GUID, so zips sort by day and do not collide.
                string fileName = DateTime.Now.ToString("yyyyMMdd") + "_DoctosDigitales_" + System.Guid.NewGuid().ToString();
                if (fileDataList.Count() > 0)
                {
                    Byte[] zipFile = FileService.GetZip(fileDataList);
                    System.IO.File.WriteAllBytes(Path.Combine(temporally, fileName), zipFile);
                    result = string.Format(temporallyUri + "{0}", fileName);
                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.HandleError(ex, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Gathers files for the GUIDs in guidList. option 0 adds each document itself. Options 1
        /// and 3 add the XML and PDF acknowledgment GUIDs named in its AdditionalDoctoDigital
        /// element. Options 1 and 2 look up "Declaracion PDF" or Lucene references and add the
        /// document when one is found. The collected GUIDs are then loaded in one recursive call
        /// with option 0.
        /// </summary>
        private List<FileData> getListToDeliver(string guidDSL, List<string> guidList, int option)
        {
            
            IDigitalStorage storageDS = new DigitalStorage.DigitalStorage();
            List<FileData> fileDataList = new List<FileData>();
            List<string> idsToSearch = new List<string>();
            // The backend name is read once and reused for every GUID in the loop.
            string storageName = StorageTypeList.getActualStorageName(guidDSL, STR_COMPANY, false);
            foreach (string guidID in guidList)
            {
                // Each GUID has its own try, so one failing document is logged and the rest still
                // load.
                try
                {
                    // Empty entries are skipped without a log entry, which also covers the null
                    // acknowledgment GUIDs that may reach the recursive call.
                    if (!string.IsNullOrEmpty(guidID))
                    {
                        Metadata metaDocument = new Metadata();
                        metaDocument = getDocument(storageName, storageDS, guidDSL, guidID);
                        if (metaDocument != null)
                        {

                            if (metaDocument.MetadataApp.Any != null) 
                            {
                                // With option 3 only these acknowledgment GUIDs are collected. The
                                // document itself is not added in this branch.
                                if (option == 3 || option == 1)
                                {
                                    XmlElement metaApp = Array.Find<XmlElement>(metaDocument.MetadataApp.Any, delegate(XmlElement el) { return el.Name == "AdditionalDoctoDigital"; });

                                    if (metaApp != null)
                                    {
                                        DSLCommon.AdditionalDoctoDigital doctoDigital = Serializer.DeserializeObject<AdditionalDoctoDigital>(Serializer.SerializeObject(metaApp));
                                        if (doctoDigital != null)
                                        {
                                            // Both GUIDs are queued for the recursive load. A
                                            // duplicate is removed by Distinct before that call.
                                            idsToSearch.Add(doctoDigital.XmlAcknowledgmentGuid);
                                            idsToSearch.Add(doctoDigital.PdfAcknowledgmentGuid);
                                        }
                                    }

                                }
                            }
                            if (metaDocument.MetadataApp.Any != null)
                            {
                                if (option == 2 || option == 1)
                                {
                                    if (storageName == "Lucene")
                                    {
                                        // Same Lucene query as in GetPDF. When it finds anything,
                                        // the document is added and the first row's file name,
                                        // without its extension, is queued as a GUID.
                                        QueryViewerRows queryRows = storageDS.SearchDocument(guidDSL, "\"guidReference:" + guidID + "\" \"type:Other\"");
                                        if (queryRows.rows.Count() > 0)
                                        {
                                            fileDataList.Add(createFileData(metaDocument));
                                            idsToSearch.Add(System.IO.Path.GetFileNameWithoutExtension(queryRows.rows.First()));

                                        }
                                    }
                                    else
                                    {
                                        var documentRefs = new DigitalStorage.DigitalStorage().GetDocumentRefsWOSession(guidDSL, guidID);
                                        if (documentRefs.Count > 0)
                                        {
                                            var guidBusqueda = documentRefs[0].Guid.ToString();
                                            // Each reference whose comment contains "Declaracion
                                            // PDF" is queued. The document itself is added only on
                                            // the first match, so it appears once even with
                                            // several matches.
                                            foreach (var docRef in documentRefs)
                                            {
                                                if (docRef.Comment.Contains("Declaracion PDF"))
                                                {
                                                    guidBusqueda = docRef.Guid;
                                                    idsToSearch.Add(docRef.Guid);
                                                    if (docRef == documentRefs.First(r => r.Comment.Contains("Declaracion PDF")))
                                                    {
                                                        fileDataList.Add(createFileData(metaDocument));
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // With option 0 the document is always added, and no related GUIDs are
                            // collected.
                            if (option == 0)
                            {
                                fileDataList.Add(createFileData(metaDocument));
                            }
                        }
                        else
                        {
                            // Missing metadata is logged as 12102 and the loop moves on to the
                            // next GUID.
                            DSLCommon.DSLErrorHandler.WriteError(new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12102").SaciMessage, "12102", new Exception("12102")), MethodInfo.GetCurrentMethod().Name);
                        }
                    }
                }
                catch (Exception ex)
                {
                    DSLCommon.DSLErrorHandler.WriteError(ex, MethodInfo.GetCurrentMethod().Name);
                }

            }
            // The recursive call uses option 0, which never queues further GUIDs, so recursion
            // stops after one level. Example: option 1 on D with acknowledgments X and P and a
            // reference R gives D, then X, P and R.
            if (idsToSearch.Count > 0)
            {
                fileDataList.AddRange(getListToDeliver(guidDSL, idsToSearch.Distinct().ToList(), 0));
            }
            return fileDataList;
        }

        #region Metodos Privados
        /// <summary>
        /// Loads the metadata of one document from the named backend. For a non-Lucene backend it
        /// also attaches the FileDocument app metadata, if any, as the single element of
        /// MetadataApp.Any.
        /// </summary>
        private static DSLCommon.Metadata getDocument(string storageName, IDigitalStorage dslService, string guidDSL,string guidDocument)
        {
            Metadata metaDocument ;
            if (storageName.Equals("Lucene"))
            {
                // The Lucene path parses guidDocument with the Guid constructor, so a malformed
                // string throws to the caller's per-item catch.
                metaDocument = new DocumentMetaData(new Guid(guidDocument), guidDSL).GetMetadata();
            }
            else
            {
                metaDocument = dslService.GetMetadataWOSession(guidDSL, guidDocument);
                // MetadataApp is replaced with a fresh object, which leaves Any null when no app
                // metadata exists.
                metaDocument.MetadataApp = new MetadataMetadataApp();
                String metaApp = dslService.GetMetadataAppWOSession(guidDSL, guidDocument, MetadataAppType.FileDocument);
                if (!string.IsNullOrWhiteSpace(metaApp))
                {
                    // A one-slot array is created before parsing. If parsing fails, the error is
                    // logged as 12102 and the slot stays null.
                    metaDocument.MetadataApp.Any = new System.Xml.XmlElement[1];
                    try
                    {
                        metaDocument.MetadataApp.Any[0] = Serializer.GetXMLElement(metaApp);
                    }
                    catch (Exception ex)
                    {
                        DSLCommon.DSLErrorHandler.WriteError(new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12102").SaciMessage, "12102", ex), MethodInfo.GetCurrentMethod().Name);

                    }
                }
            }
            return metaDocument;
            
        }
        /// <summary>
        /// Turns stored metadata into a named byte array. It returns null when the document payload
        /// cannot be read or when an attached file has no FileName element.
        /// </summary>
        private FileData createFileData(Metadata metaDocument)
        {
            DSLCommon.Document document = Serializer.DeserializeObject<Document>(Serializer.SerializeObject(metaDocument.Document));
            if (document != null)
            {
                string fileName = "";
                XmlElement metaApp = metaDocument.MetadataApp != null && metaDocument.MetadataApp.Any != null ? Array.Find<XmlElement>(metaDocument.MetadataApp.Any, delegate(XmlElement el) { return el.Name == "AdditionalDoctoDigital"; }) : null;
                // Ordinary documents are named after GuidDocument with the lowercased type as
                // extension, for example a PDF becomes "<GuidDocument>.pdf". Attached files keep
                // the FileName recorded in AdditionalDoctoDigital.
                if (metaDocument.Type != MetadataType.AttachedFile)
                {
                    fileName = metaDocument.GuidDocument + "." + document.Type.ToString().ToLower();
                }
                else
                {
                    if (metaDocument.MetadataApp != null && metaDocument.MetadataApp.Any != null && metaApp != null && metaApp.GetAttribute("FileName") != null)
                    {
                        fileName = metaApp.GetAttribute("FileName");
                    }
                    else
                    {
                        return null;
                    }
                }
                Byte[] file = null;
                // Images and PDFs hold Base64 text in Body and are decoded. Other types are stored
                // as the UTF-8 bytes of the serialized Body.
                if (metaDocument.Type == MetadataType.Imagen || document.Type == DocumentType.PDF)
                {
                    file = System.Convert.FromBase64String(Serializer.DeserializeObject<string>(Serializer.SerializeObject(document.Body)));
                }
                else
                {
                    var strDoc = Serializer.SerializeObject(document.Body);
                    file = new System.Text.UTF8Encoding().GetBytes(strDoc);  

                }
                return new FileData { FileContent = file, FileName = fileName };
            }
            return null;
        }
        /// <summary>
        /// Fetches the caller's ObSession and then authorizes the Feature GUID taken from
        /// currentMethod. Callers pass MethodInfo.GetCurrentMethod(), so the permission checked is
        /// that of the public method being run.
        /// </summary>
        private ObSession SessionLoad(string guidSession, MethodBase currentMethod)
        {
            ObSession _session = new ObSession();
            try
            {
                // The session is looked up first, so an unknown session fails before any
                // permission check.
                _session = new SessionHandler().GetSession(_sessionService.GetValueObSession(new Session { guid = guidSession }, "ObSession"));
                
                string securityGuid = GuidFeatureAttribute.Get(currentMethod.GetCustomAttributes(typeof(FeatureAttribute), true));
                new SecurityServicesClient().Authorize(guidSession, new Guid(securityGuid));
            }
            catch (Exception ex)
            {
                // Every failure, whether in the lookup or the authorization, is rethrown as code
                // 12401 with the original message appended. Only that message is kept, not the
                // original exception object.
                throw new ExceptionDSL(
                    DSLErrorHandler.DSLErrorConvert("12401").SaciMessage + " : " + ex.Message,
                    "12401",
                    new Exception("12401 : " + ex.Message)
                );
            }
            return _session;
        }
        #endregion
    }

}
