/*
 * Builds the files delivered for one stored document: an XML file taken from the document's
 * metadata and a PDF rendered by a reporting service. GetDocumentsToDeliver loops over the
 * distinct requested types, calls GetXML or GetPDF for each, and can pack the results into a
 * single zip through GetZip. GetPDF picks a report folder and template from the session's
 * application type, trying a fixed order of storage searches through the buscarDocumento helpers.
 * The document guid and storage identifier given to the constructor are shared by all of these
 * calls. Failures are logged and rethrown as ExceptionDSL with codes 12305, 12306 or 12307.
 */
using DigitalStorage;
using DigitalStorage.Documents;
using DSLCommon;
using DSLCommon.Utilities;
using SaciEntities.Sessions;
using SaciReferences.ConfigurationServices;
using SaciReferences.DigitalStorageServices;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ionic.Zip;
using ConfigurationManagement;
using SaciReferences.ReportingServices;

namespace Delivery
{
    public class FileService
    {
        /// <summary>
        /// Used as the scope argument when GetXML asks which storage backend is active.
        /// </summary>
        private const string STR_COMPANY = "company";
        private const string STR_SESSION = "session";

        /// <summary>
        /// Values of compressedType: 0 keeps the files apart and 1 replaces them with one zip
        /// entry; any other value also leaves them apart.
        /// </summary>
        public static int COMPRESSED_TYPE_NONE = 0;
        public static int COMPRESSED_TYPE_ZIP = 1;

        private readonly Guid _guidDocument;
        private readonly string _guidDSL;
        private readonly string _diccPath;
        private readonly List<DocumentType> _types;

        /// <summary>
        /// types may hold duplicates; every consumer applies Distinct before using it.
        /// </summary>
        public FileService(Guid guidDocument, string guidDSL, List<DocumentType> types)
        {
            _guidDocument = guidDocument;
            _guidDSL = guidDSL;
            _diccPath = (string)new ConfigurationClient().GetValue("Delivery", "AppSettings", "pathDictionaryFix");
            _types = types;
        }

        /// <summary>
        /// Returns the document body as UTF-8 XML after the fixes turned on in fixSettings, or null
        /// when no metadata or no Document can be read. Any failure, including a null fixSettings,
        /// is rethrown as ExceptionDSL 12306.
        /// </summary>
        private Byte[] GetXML(FixSettings fixSettings, string guidSession)
        {
            Byte[] file = null;
            try
            {
                var timezone = new SaciEntities.Sessions.Etc.TimeZone();
                timezone.offset = 0;
                DigitalStorage.IDigitalStorage providerStorage = new DigitalStorage.DigitalStorage();
                var metaData = new Metadata();
                // With the Lucene backend, metadata comes from DocumentMetaData built on the
                // storage id; otherwise it comes from the storage provider, looked up by session.
                if (StorageTypeList.getActualStorageName(_guidDSL, STR_COMPANY, false).Equals("Lucene"))
                {
                    var documentMetaData = new DocumentMetaData(_guidDocument, _guidDSL);
                    metaData = documentMetaData.GetMetadata();
                }
                else
                {
                    metaData = providerStorage.GetMetadata(guidSession, _guidDocument.ToString());
                }
                if (metaData != null)
                {
                    // Serializing and then deserializing turns metaData.Document into a Document,
                    // which gives the Body this method works on.
                    var propertyXML = Serializer.SerializeObject(metaData.Document);
                    var doc = Serializer.DeserializeObject<Document>(propertyXML);
                    if (doc != null)
                    {
                        var body = Serializer.SerializeObject(doc.Body);
                        var fixes = new FixComprobante(body);
                        // Namespace reordering runs only when Namespaces is not null or empty;
                        // SchemaLocations is read only in that case.
                        if (!string.IsNullOrEmpty(fixSettings.Namespaces))
                        {
                            var xAttributeList = fixes.GetOrderedNamespaces(fixSettings.Namespaces, fixSettings.SchemaLocations);
                            fixes.OrderNamespaces(xAttributeList);
                        }
                        // Keyword replacement uses a dictionary built from this body, document and
                        // session for the current storage id.
                        if (fixSettings.ApplyFixes)
                        {
                            var dics = new DictionaryComprobante(body, _guidDocument, guidSession).GetDictionary(_guidDSL);
                            fixes.ReplaceKeyWords(dics);
                        }
                        if (fixSettings.RemoveBlanks)
                        {
                            fixes.RemoveBlanks();
                        }
                        // Reads the XML back from FixComprobante so that all the fixes above
                        // appear in the returned bytes.
                        body = fixes.GetXML();
                        file = System.Text.Encoding.UTF8.GetBytes(body);
                    }

                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.WriteError(ex, MethodBase.GetCurrentMethod().Name);
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12306").SaciMessage, "12306", ex);
            }
            return file;
        }

        /// <summary>
        /// Renders the PDF through the reporting service into fullFileName and returns that file's
        /// bytes. It can set template.IsCanceled to true as a side effect. Any failure after the
        /// session lookup is rethrown as ExceptionDSL 12306.
        /// </summary>
        private Byte[] GetPDF(TemplateInfo template, string guidSession, string fullFileName)
        {
            Byte[] salida = null;
            string aFormatoReporte = "Plantilla_Generica_CFDI.rdl";
            string lfolder = "";
            string ReportServerURL = ConfigurationManager.AppSettings["ReportingPath"];

            SaciEntities.Sessions.Type session;
            try
            {
                SaciEntities.Sessions.Session oSession = new SaciEntities.Sessions.Session { guid = guidSession };
                oSession = new SaciReferences.SessionsServices.SessionServicesClient().GetSession(oSession);
                session = oSession.aplication.type;
            }
            catch
            {
                session = SaciEntities.Sessions.Type.Unknown;
            }
            try
            {
                SaciReferences.ReportingServices.ReportingServices oSSrsReports = new ReportingServices();

                ConfigurationManagement.IConfigurationManagement connection = new ConfigurationManagement.Config(false);
                var client = connection.GetValueToString("ConfigurationClient", "SaciClient", "Saci");
                var port = connection.GetValueToString("ConfigurationClient", "SaciClient", "SaciPort");

                if (!string.IsNullOrWhiteSpace(client))
                {
                    var initUrl = oSSrsReports.Url.Contains("https") ? "https://" : "http://";
                    var url = initUrl + client + ":" + port + "/saci/reporting";
                    oSSrsReports.Url = url;
                }

                oSSrsReports.Timeout = 300000;

                // Clears any earlier output so the bytes read at the end come from this render;
                // any failure while deleting is ignored.
                DeleteFile(fullFileName);
                TipoDocumentoFDD tipoDocumentoFDD = template.TipoDocumentoFDD;
                // A nonzero TipoDocumento or any Folio or Serie other than "" switches to
                // OtrosDocumentos; a null Folio counts as set, because null != "".
                if (template.TipoDocumento != 0 || template.Folio != "" || template.Serie != "")
                    tipoDocumentoFDD = TipoDocumentoFDD.OtrosDocumentos;

                SaciReferences.DigitalStorageServices.DigitalStorageClient DigitalStorage = new DigitalStorageClient();
                string indexLocationPath = (string)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "indexLocationPath");

                // The canceled check runs only when a search for this guid returns at least one
                // row. It only ever sets the flag to true, and the change stays on the caller's
                // template.
                int contador = DigitalStorage.SearchDocument(_guidDSL, "\"guid:" + _guidDocument.ToString() + "\"").rows.Count();
                if (contador > 0)
                {
                    if (DigitalStorage.GetMetadataApp(guidSession, _guidDocument.ToString(), MetadataAppType.status).ToUpper() == "CANCELADO")
                        template.IsCanceled = true;
                }

                String reportVariables = "";
                bool bAuxiliarQuery = false;
                int i = 0;

                // Chooses folder and template. Types with no case here, such as CFD, Security and
                // Unknown, keep the empty folder and the generic template and ignore
                // TemplateFileName.
                switch (session)
                {

                    case SaciEntities.Sessions.Type.OnLineService:

                        lfolder = session.ToString() + "\\";
                        string[] sVariablesTs5 = { "Retenciones" };
                        string[] sVariables5 = { "type:Retenciones" };
                        bAuxiliarQuery = false;
                        i = 0;
                        // The search stops at the first query that matches; if none matches, the
                        // folder stays "OnLineService\".
                        while (!bAuxiliarQuery && i < sVariables5.Length)
                        {
                            bAuxiliarQuery = buscarDocumentoBancos(DigitalStorage, ref aFormatoReporte, ref lfolder, sVariables5[i], sVariablesTs5[i]);
                            i++;
                        }
                        // A TemplateFileName other than "" replaces the template name but keeps
                        // the folder chosen by the search.
                        aFormatoReporte = (template.TemplateFileName != "") ? template.TemplateFileName : aFormatoReporte;

                        break;

                    case SaciEntities.Sessions.Type.Accounting:

                        lfolder = session.ToString() + "\\";
                        // The two arrays are paired by index, and their order decides which report
                        // wins when a document matches several queries. "Pagos" appears twice so
                        // that both the Recibido and the NOT Recibido queries map to the payments
                        // template.
                        string[] sVariablesTs4 = { "Cuentas", "Balanza", "AuxiliarCuentas", "AuxiliarFolios", "Polizas", "Cuentas13", "Balanza13", "AuxiliarCuentas13", "AuxiliarFolios13", "Polizas13", "DPIVA", "SobreRecivo", "Retenciones", "Pagos", "Pagos" };
                        string[] sVariables4 = { "type:CatalogoCuentas", "type:Balanza", "type:AuxiliarCtas", "type:AuxiliarFolios", "type:Polizas", "type:CatalogoCuentas13", "type:Balanza13", "type:AuxiliarCtas13", "type:AuxiliarFolios13", "type:Polizas13", "type:DPIVA"
                            , "\"appStatus:NOT Recibido\" \"Nom NumEmpleado:[0 TO z{]*\"", "type:Retenciones", "\"appStatus:Recibido\" \"formadepagop:[0 TO z{]*\"", "\"appStatus:NOT Recibido\" \"formadepagop:[0 TO z{]*\"" };
                        bAuxiliarQuery = false;
                        i = 0;
                        // Without any match the folder stays "Accounting\" and the generic
                        // template is used.
                        while (!bAuxiliarQuery && i < sVariables4.Length)
                        {
                            bAuxiliarQuery = buscarDocumentoContabilidad(DigitalStorage, ref aFormatoReporte, ref lfolder, sVariables4[i], sVariablesTs4[i]);
                            i++;
                        }
                        aFormatoReporte = (template.TemplateFileName != "") ? template.TemplateFileName : aFormatoReporte;

                        break;

                    case SaciEntities.Sessions.Type.SACiWeb:
                    case SaciEntities.Sessions.Type.DesktopService:
                    case SaciEntities.Sessions.Type.Commercial:

                        // These three types share the "Comercial\" folder whether or not a
                        // payments query matches.
                        lfolder = "Comercial" + "\\";
                        string[] sVariablesTs3 = { "Pagos", "Pagos" };
                        string[] sVariables3 = { "\"appStatus:Recibido\" \"formadepagop:[0 TO z{]*\"", "\"appStatus:NOT Recibido\" \"formadepagop:[0 TO z{]*\"" };
                        bAuxiliarQuery = false;
                        i = 0;
                        while (!bAuxiliarQuery && i < sVariables3.Length)
                        {
                            bAuxiliarQuery = buscarDocumentoComercial(DigitalStorage, ref aFormatoReporte, ref lfolder, sVariables3[i], sVariablesTs3[i]);
                            i++;
                        }
                        aFormatoReporte = (template.TemplateFileName != "") ? template.TemplateFileName : aFormatoReporte;

                        break;

                    // Payroll sessions use no search; the default becomes the payroll template
                    // unless TemplateFileName is set.
                    case SaciEntities.Sessions.Type.RRHH:
                        lfolder = session.ToString() + "\\";
                        aFormatoReporte = (template.TemplateFileName != "") ? template.TemplateFileName : "Plantilla_Nomina_CFDI.rdl";
                        break;
                    case SaciEntities.Sessions.Type.CFD:
                    case SaciEntities.Sessions.Type.Security:
                    case SaciEntities.Sessions.Type.Unknown:
                        break;
                }

                // Other TipoDocumentoFDD values leave reportVariables empty.
                switch (tipoDocumentoFDD)
                {
                    case TipoDocumentoFDD.Comprobante:
                    case TipoDocumentoFDD.Retencion:
                    case TipoDocumentoFDD.ContElectronica:
                        reportVariables = "GUIDDOCUMENTO=" + _guidDocument.ToString();
                        break;
                    case TipoDocumentoFDD.OtrosDocumentos:
                        // Example: TipoDocumento 3, Serie "A" and Folio "10" give "Documento
                        // Modelo=3,Serie del documento=A,Folio del documento=10".
                        reportVariables = "Documento Modelo=" + template.TipoDocumento + ",Serie del documento=" + template.Serie + ",Folio del documento=" + template.Folio;
                        break;
                }

                // The report path is folder plus file, for example
                // "Contabilidad\Plantilla_Balanza_CFDI.rdl". Preview, copy and canceled go as "1"
                // or "0".
                oSSrsReports.GetDocumentPDF(false,      false,    reportVariables,               lfolder + aFormatoReporte,         "1",
                    template.IsPreview ? "1" : "0",
                    template.IsCopy ? "1" : "0",
                    template.IsCanceled ? "1" : "0",
                    "0",
                    "0",
                    "0",
                    fullFileName,
                    guidSession
                    );

                // Reads the result from fullFileName, which the report call is expected to have
                // written.
                salida = File.ReadAllBytes(fullFileName);
            }
            catch (Exception ex)
            {
                DSLErrorHandler.WriteError(ex, MethodBase.GetCurrentMethod().Name);
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12306").SaciMessage, "12306", ex);
            }
            return salida;
        }

        /// <summary>
        /// Returns true when the document matches searcher. On a match it sets the template from
        /// reportKey and the folder to "Comercial\"; otherwise both ref values stay unchanged.
        /// </summary>
        private bool buscarDocumentoComercial(DigitalStorageClient DigitalStorage, ref string aFormatoReporte, ref string lfolder, string searcher, string reportKey)
        {

            Dictionary<string, string> reportes = new Dictionary<string, string>{
                { "Pagos", "Plantilla_Generica_Pagos.rdl" }
            };
            var queryResult = DigitalStorage.SearchDocument(_guidDSL, "\"" + "guid:" + _guidDocument.ToString() + "\" " + "\"" + searcher + "\"");
            int total = queryResult.rows.Count();

            if (total > 0)
            {
                // A reportKey not in the table throws KeyNotFoundException; the only key the
                // callers pass here is "Pagos".
                aFormatoReporte = reportes[reportKey];
                lfolder = "Comercial" + "\\";

            }
            return total > 0;
        }

        /// <summary>
        /// Like buscarDocumentoComercial, but a match sets the folder to "Bancos\" and knows only
        /// the "Retenciones" key.
        /// </summary>
        private bool buscarDocumentoBancos(DigitalStorageClient DigitalStorage, ref string aFormatoReporte, ref string lfolder, string searcher, string reportKey)
        {

            Dictionary<string, string> reportes = new Dictionary<string, string>{
                { "Retenciones", "Plantilla_Retenciones_CFDI.rdl" }
            };
            var queryResult = DigitalStorage.SearchDocument(_guidDSL, "\"" + "guid:" + _guidDocument.ToString() + "\" " + "\"" + searcher + "\"");
            int total = queryResult.rows.Count();

            if (total > 0)
            {
                aFormatoReporte = reportes[reportKey];
                lfolder = "Bancos" + "\\";

            }
            return total > 0;
        }

        /// <summary>
        /// Like buscarDocumentoComercial, but a match sets the folder to "Contabilidad\". The "13"
        /// keys share templates with their plain counterparts, so only the folder and the query
        /// tell them apart.
        /// </summary>
        private bool buscarDocumentoContabilidad(DigitalStorageClient DigitalStorage, ref string aFormatoReporte, ref string lfolder, string searcher, string reportKey)
        {

            Dictionary<string, string> reportes = new Dictionary<string, string>{
                { "Cuentas", "Plantilla_Cuentas_CFDI.rdl" },
                { "Balanza", "Plantilla_Balanza_CFDI.rdl" },
                { "AuxiliarCuentas", "Plantilla_AuxiliarCuentas_CFDI.rdl" },
                { "AuxiliarFolios", "Plantilla_AuxiliarFolios_CFDI.rdl" },
                { "Polizas", "Plantilla_Polizas_CFDI.rdl" },
                { "Cuentas13", "Plantilla_Cuentas_CFDI.rdl" },
                { "Balanza13", "Plantilla_Balanza_CFDI.rdl" },
                { "AuxiliarCuentas13", "Plantilla_AuxiliarCuentas_CFDI.rdl" },
                { "AuxiliarFolios13", "Plantilla_AuxiliarFolios_CFDI.rdl" },
                { "Polizas13", "Plantilla_Polizas_CFDI.rdl" },
                { "DPIVA", "Plantilla_DPIVA_CFDI.rdl" },
                { "SobreRecivo", "Plantilla_Nomina_CFDI.rdl" },
                { "Retenciones", "Plantilla_Retenciones_CFDI.rdl" },
                { "Pagos", "Plantilla_Generica_Pagos.rdl" }
            };

            var queryResult = DigitalStorage.SearchDocument(_guidDSL, "\"" + "guid:" + _guidDocument.ToString() + "\" " + "\"" + searcher + "\"");
            int total = queryResult.rows.Count();

            if (total > 0)
            {
                aFormatoReporte = reportes[reportKey];
                lfolder = "Contabilidad" + "\\";

            }
            return total > 0;
        }

        /// <summary>
        /// Packs each FileData into an in-memory zip, using FileName as the entry name; an empty
        /// list gives an empty archive. Failures become ExceptionDSL 12307.
        /// </summary>
        public static byte[] GetZip(List<FileData> files)
        {
            Byte[] zip;
            try
            {
                // The archive is written to memory and copied out before both objects are
                // disposed, so no temporary file is involved.
                using (ZipFile zipFile = new ZipFile())
                {
                    foreach (FileData file in files)
                    {
                        zipFile.AddEntry(file.FileName, file.FileContent);
                    }
                    
                    using (var vMemoryStream = new MemoryStream())
                    {
                        zipFile.Save(vMemoryStream);
                        zip = vMemoryStream.ToArray();
                    }

                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.WriteError(ex, MethodBase.GetCurrentMethod().Name);
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12307").SaciMessage, "12307", ex);
            }
            return zip;
        }

        /// <summary>
        /// Returns one FileData per distinct requested type that produced content, named
        /// OutputFileName plus ".pdf" or ".xml". With COMPRESSED_TYPE_ZIP the list is replaced by a
        /// single OutputFileName.zip entry.
        /// </summary>
        public List<FileData> GetDocumentsToDeliver(string tempFolder, FixSettings fixSettings, TemplateInfo template, string guidSession, int compressedType)
        {
            List<FileData> filesToDeliver = new List<FileData>();

            try
            {
                // Distinct keeps a type listed twice from being rendered twice; types other than
                // PDF and Xml are skipped.
                foreach (DocumentType type in _types.ToList().Distinct())
                {
                    if (type == DocumentType.PDF)
                    {
                        string outputFile = template.OutputFileName + "." + DocumentType.PDF.ToString().ToLower();
                        string fullFileName = Path.Combine(tempFolder, outputFile); 
                        // Checked before rendering so that an OutputFileName such as "..\x" cannot
                        // send the PDF outside tempFolder; the resulting ArgumentException is
                        // reported as 12305.
                        EnsureInsideFolder(tempFolder, fullFileName);
                        
                        Byte[] fileContent = GetPDF(template, guidSession, fullFileName);
                        if(fileContent != null)
                        {
                            filesToDeliver.Add(new FileData
                            {
                                FileName = outputFile,
                                FileContent = fileContent                            
                            });
                        }
                    }
                    else if (type == DocumentType.Xml)
                    {
                        Byte[] fileContent = GetXML(fixSettings, guidSession);
                        if (fileContent != null)
                        {
                            filesToDeliver.Add(new FileData
                            {
                                FileName = template.OutputFileName + "." + DocumentType.Xml.ToString().ToLower(),
                                FileContent = fileContent
                            });
                        }
                    }
                }

                // With zip selected, even a single file or an empty list still gives one zip
                // entry.
                if (compressedType == COMPRESSED_TYPE_ZIP)
                {
                    var zippedDocument = new FileData
                    {
                        FileName = "",
                        FileContent = null
                    };
                    zippedDocument.FileContent = GetZip(filesToDeliver);
                    zippedDocument.FileName = template.OutputFileName + "." + DocumentType.Zip.ToString().ToLower();
                    
                    filesToDeliver.Clear();
                    filesToDeliver.Add(zippedDocument);
                }
            }
            catch (Exception ex)
            {
                DSLErrorHandler.WriteError(ex, MethodBase.GetCurrentMethod().Name);
                // An ExceptionDSL from GetXML, GetPDF or GetZip keeps its message and code, such
                // as 12306; anything else becomes 12305.
                if(ex is ExceptionDSL)
                    throw new ExceptionDSL(ex.Message, ((ExceptionDSL)ex).CodeError, ex);
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12305").SaciMessage, "12305", ex);
            }
            return filesToDeliver;
        }

        /// <summary>
        /// Returns the single deliverable, or null when nothing was produced.
        /// </summary>
        public FileData GetDocumentToDeliver(string tempFolder, FixSettings fixSettings, TemplateInfo template, string guidSession)
        {
            // More than one distinct type forces a zip: [PDF, Xml] returns OutputFileName.zip,
            // while [PDF, PDF] returns the PDF alone.
            List<FileData> files = GetDocumentsToDeliver(tempFolder, fixSettings, template, guidSession,
                _types.ToList().Distinct().Count() > 1 ? COMPRESSED_TYPE_ZIP : COMPRESSED_TYPE_NONE);
            if (files.Count >= 1)
                return files.First();
            return null;
        }

        /// <summary>
        /// Throws ArgumentException unless fullFileName resolves to a path under folder; a null or
        /// empty folder means the current directory.
        /// </summary>
        private static void EnsureInsideFolder(string folder, string fullFileName)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops "C:\tmp" from accepting "C:\tmp2\a.pdf" as a prefix
            // match.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string targetPath = Path.GetFullPath(fullFileName);
            // The comparison ignores case, so "C:\TMP\a.pdf" counts as inside "C:\tmp\".
            if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The output file name must refer to a file inside the temporary folder.");
        }

        /// <summary>
        /// Deletes the file if it exists; any exception is swallowed, so this method never throws.
        /// </summary>
        private void DeleteFile(string fullFileName)
        {
            try{
                if (File.Exists(fullFileName))
                {
                File.Delete(fullFileName);
                }
            }catch(Exception){}
        }
    }
}
