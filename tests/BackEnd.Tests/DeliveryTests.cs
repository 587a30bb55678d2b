using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ConfigurationManagement;
using ConfigurationManagement.AddConfigManager;
using Delivery;
using DSLCommon;
using DSLCommon.Utilities;
using SaciEntities.Sessions;
using SaciEntities.Sessions.Etc;
using SaciSession;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// 011 Delivery through the services of ServicesHost, on a store the test writes: a stamped CFDI 3.3 whose addenda
    /// holds the dictionary's keywords, its PDF acknowledgement (which refers to it) and its XML acknowledgement.
    /// </summary>
    public partial class DeliveryTests
    {
        private static readonly string Root = Setup();
        private readonly string _company = Guid.NewGuid().ToString();
        private readonly string _invoice = Guid.NewGuid().ToString();
        private readonly string _pdf = Guid.NewGuid().ToString();
        private readonly string _xml = Guid.NewGuid().ToString();
        private readonly string _session;
        private readonly TemplateInfo _template = new TemplateInfo { Folio = "", Serie = "", TemplateFileName = "", OutputFileName = "factura", TipoDocumentoFDD = TipoDocumentoFDD.Comprobante };
        private readonly FixSettings _fixes = new FixSettings { ApplyFixes = true, RemoveBlanks = true };

        private static string Setup()
        {
            string root = Path.Combine(Path.GetTempPath(), "delivery-" + Guid.NewGuid().ToString("N"));
            if (!File.Exists(Path.Combine(EntryHost.Dir, "ConfigurationClient.config")))
            {
                foreach (string name in new[] { "ConfigurationTemplate.xml", "ConfigurationClient.ini" })
                    File.Copy(name, Path.Combine(EntryHost.Dir, name), true);
                new ConfigFileManager(EntryHost.Dir, new Config(false)).ApplyConfiguration();
            }
            // the ASMX proxy of the reporting service turns Mono's configuration to System.Web's, which reads the entry
            // assembly's <name>.config beside the test assembly
            string entryConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location) + ".config");
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, entryConfig, true);
            // the copy and the store go when the test domain unloads
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => { File.Delete(entryConfig); if (Directory.Exists(root)) Directory.Delete(root, true); };
            Hosts.Open(ServicesHost.Program.Services);
            Settings(root);
            ServicesHost.TemporallyServer.Start();
            return root;
        }

        /// <summary>The component files of the test's store, temporary folder, dictionaries and XSLT.</summary>
        private static void Settings(string root)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            Component("DigitalStorage", "indexLocationPath", root, "storageName", "Lucene", "XSLTRootV3", Path.Combine(dir, "xslt", "cadenaoriginal_3_3.xslt"));
            Component("Saci", "temporally", Path.Combine(root, "temporally"), "temporallyUri", "http://localhost:[port]/saci/temporally/");
            Component("Delivery", "pathDictionaryFix", Path.Combine(dir, "DictionaryFixes"), "EmailProvidersConfiguration", "EmailProviders.xml");
        }

        private static void Component(string name, params string[] keys)
        {
            var text = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>");
            for (int i = 0; i < keys.Length; i += 2)
                text.Append("<add key=\"" + keys[i] + "\" value=\"" + keys[i + 1] + "\" />");
            string file = Path.Combine(EntryHost.Dir, name + ".config");
            if (!File.Exists(file) || File.ReadAllText(file) != text + "</appSettings></configuration>")
                File.WriteAllText(file, text + "</appSettings></configuration>");
        }

        public DeliveryTests()
        {
            Settings(Root);
            Store.Place(Root, _company, _invoice, MetadataType.RootV3, DocumentType.Xml,
                "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Version=\"3.3\" Folio=\"7\" Sello=\"SELLO1\" Certificado=\"CER\"><cfdi:Emisor Rfc=\"AAA010101AAA\" />" +
                "<cfdi:Complemento><tfd:TimbreFiscalDigital xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" UUID=\"UUID-1\" /></cfdi:Complemento>" +
                "<cfdi:Addenda><Extra sello=\"%DIGITAL_SIGNATURE%\" uuid=\"%OBTENER_UUID%\" cadena=\"%ORIGINAL_STRING%\" /></cfdi:Addenda></cfdi:Comprobante>",
                "<AdditionalDoctoDigital FileName=\"f.xml\" XmlAcknowledgmentGuid=\"" + _xml + "\" PdfAcknowledgmentGuid=\"" + _pdf + "\" />");
            Store.Place(Root, _company, _pdf, MetadataType.Other, DocumentType.PDF, "<string>" + Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-acuse")) + "</string>",
                "<DocumentRef><Guid>" + _invoice + "</Guid><Comment>Declaracion PDF</Comment></DocumentRef>");
            Store.Place(Root, _company, _xml, MetadataType.Other, DocumentType.Xml, "<Acuse Estatus=\"Aceptado\" />", "<status>Recibido</status>");

            var sessions = Hosts.Channel<ISessionServices>("SessionServices");
            Session session = sessions.SetSession(new Session { aplication = new Aplication { type = SaciEntities.Sessions.Type.viewer } });
            sessions.SetValueObSession(session, "ObSession", new ObSession { Guid = session.guid, Company = "Empresa", ControlTagSaci = new ControlTagSaci { GuidDSL = _company } });
            _session = session.guid;
        }



        private static string Text(FileData file)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(file.FileContentB64));
        }

        private static string Get(string url)
        {
            return Encoding.UTF8.GetString(new WebClient().DownloadData(url));
        }

        private static string[] Entries(byte[] zip)
        {
            using (var archive = new ZipArchive(new MemoryStream(zip)))
                return archive.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        private string[] Names(params string[] files)
        {
            return files.OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        private void AssertFixedXml(string xml)
        {
            var extra = (XmlElement)Serializer.GetXMLElement(xml).SelectSingleNode("//Extra");
            Assert.Equal("SELLO1", extra.GetAttribute("sello"));
            Assert.Equal("UUID-1", extra.GetAttribute("uuid"));
            Assert.Equal("||3.3|7|AAA010101AAA||", extra.GetAttribute("cadena"));
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
        }

        [Fact]
        public void DeliverFile_XmlWithTheDictionaryFixes_Pdf_AndBothZipped()
        {
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            AssertFixedXml(Text(delivery.DeliverFile(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes)));
            string pdf = Text(delivery.DeliverFile(_session, _invoice, new[] { DocumentType.PDF }, _template, _fixes));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("GUIDDOCUMENTO=" + _invoice, pdf);

            FileData zip = delivery.DeliverFiles(_session, _invoice, new[] { DocumentType.PDF, DocumentType.Xml }, _template, _fixes, 1).Single();
            Assert.Equal("factura.zip", zip.FileName);
            Assert.Equal(new[] { "factura.pdf", "factura.xml" }, Entries(Convert.FromBase64String(zip.FileContentB64)));
            Assert.Equal(2, delivery.DeliverFiles(_session, _invoice, new[] { DocumentType.PDF, DocumentType.Xml }, _template, _fixes, 0).Count);

            var stream = new MemoryStream();
            delivery.DeliverFileStreaming(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes).CopyTo(stream);
            AssertFixedXml(Encoding.UTF8.GetString(stream.ToArray()));
        }

        [Fact]
        public void PublishesUrlsOfDocumentsAndFiles_AndThePdfOfTheAcknowledgementOrRendered()
        {
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            AssertFixedXml(Get(delivery.DeliverFileUrl(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes)));
            Assert.Equal("%PDF-acuse", Get(delivery.ViewFileExplorer(_session, _pdf)));
            Assert.Contains("Estatus=\"Aceptado\"", Get(delivery.ViewFileExplorer(_session, _xml)));
            // a file of the temporary folder is published under a new name; one outside it is not
            string file = Path.Combine(Root, "temporally", Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "servidor");
            Assert.Equal("servidor", Get(delivery.SetFileExplorer(_session, "", file)));
            Assert.ThrowsAny<FaultException>(() => delivery.SetFileExplorer(_session, "", file + ".none"));
            string outside = Path.GetTempFileName();
            Assert.ThrowsAny<FaultException>(() => delivery.SetFileExplorer(_session, "", outside));
            File.Delete(outside);

            Assert.Equal("%PDF-acuse", Get(delivery.GetPDF(_session, _invoice)));
            Assert.Contains("GUIDDOCUMENTO=" + _xml, Get(delivery.GetPDF(_session, _xml)));
        }

        [Fact]
        public void ExportsDocumentsAndTheirAcknowledgements_AsOneZip()
        {
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            var client = new WebClient();
            // a document without application metadata is exported too
            string note = Guid.NewGuid().ToString();
            Store.Place(Root, _company, note, MetadataType.Other, DocumentType.Xml, "<Nota />", "");
            Assert.Equal(Names(_invoice + ".xml", _xml + ".xml", note + ".xml"), Entries(client.DownloadData(delivery.ExportDocuments(_session, new List<string> { _invoice, _xml, note }))));
            var expected = new[]
            {
                Names(_invoice + ".xml"),
                Names(_invoice + ".xml", _pdf + ".pdf", _xml + ".xml"),
                Names(_invoice + ".xml", _pdf + ".pdf"),
                Names(_pdf + ".pdf", _xml + ".xml")
            };
            var urls = new List<string>();
            for (int option = 0; option < 4; option++)
            {
                urls.Add(delivery.GetDocumentsSelectedDoctosDigitales(_session, new List<string> { _invoice }, option));
                Assert.Equal(expected[option], Entries(client.DownloadData(urls[option])));
            }
            // each export of the day keeps its own file
            Assert.Equal(expected[0], Entries(client.DownloadData(urls[0])));
        }

        [Fact]
        public void FixComprobante_OrdersTheNamespaces_AndReplacesTheAddenda_OfDocumentsWithoutDeclarationOrAddenda()
        {
            const string cfdi = "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Version=\"3.3\" Folio=\"7\">{0}</cfdi:Comprobante>";
            // a document without XML declaration keeps its one root
            var fix = new FixComprobante(string.Format(cfdi, ""));
            XElement ordered = XElement.Parse(fix.OrderNamespaces(fix.GetOrderedNamespaces(
                "[II|xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"][I|xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\"]", "[II]http://www.sat.gob.mx/cfd/3 cfdv33.xsd")));
            Assert.Equal(new[] { "xsi", "schemaLocation", "cfdi", "Version", "Folio" }, ordered.Attributes().Select(a => a.Name.LocalName));
            // a comment before the root, and a document without addenda
            var dictionary = new List<DictionaryFixesDictionary> { new DictionaryFixesDictionary { value = "%FOLIO%", valueToReplace = "7" } };
            string replaced = new FixComprobante("<!-- emitido -->" + string.Format(cfdi, "<cfdi:Addenda><Extra folio=\"%FOLIO%\" /></cfdi:Addenda>")).ReplaceAddendaNode(dictionary);
            Assert.Contains("<Extra folio=\"7\" />", replaced);
            Assert.Equal("", fix.replaceNodeValues(dictionary, XDocument.Parse(string.Format(cfdi, ""))));
        }

        [Fact]
        public void DocStyle_DeliversTheSameThroughTheXmlSerializer()
        {
            var delivery = Hosts.Channel<IDeliveryDocStyle>("DeliveryDocStyle");
            AssertFixedXml(Text(delivery.DeliverFile(_session, _invoice, new[] { DocumentType.Xml }, _template, _fixes)));
        }

        [Fact]
        public void UnknownSessionsAndSessionsWithoutCompany_AreRefused()
        {
            var delivery = Hosts.Channel<IDelivery>("Delivery");
            string refused = DSLErrorHandler.DSLErrorConvert("12401").SaciMessage;
            var error = Assert.ThrowsAny<FaultException>(() => delivery.DeliverFile(Guid.NewGuid().ToString(), _invoice, new[] { DocumentType.Xml }, _template, _fixes));
            Assert.StartsWith(refused, error.Message);
            Session other = Hosts.Channel<ISessionServices>("SessionServices").SetSession(new Session { aplication = new Aplication { type = SaciEntities.Sessions.Type.viewer } });
            Assert.StartsWith(refused, Assert.ThrowsAny<FaultException>(() => delivery.GetPDF(other.guid, _invoice)).Message);
            Assert.StartsWith(refused, Assert.ThrowsAny<FaultException>(() =>
                delivery.DeliverFTP(Guid.NewGuid().ToString(), _invoice, new[] { DocumentType.Xml }, _template, _fixes, new SellaRix.ConnectionSettings())).Message);
            Assert.StartsWith(refused, Assert.ThrowsAny<FaultException>(() => Hosts.Channel<IDeliveryDocStyle>("DeliveryDocStyle").GetPDF("", _invoice)).Message);
        }
    }
}
