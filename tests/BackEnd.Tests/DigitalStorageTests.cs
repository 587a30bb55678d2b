using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DigitalStorage.Documents;
using DSLCommon;
using SaciEntities.Sessions;
using SaciEntities.Sessions.Etc;
using SaciReferences.DigitalStorageServices;
using SaciSession.Implement;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The DigitalStorage component on a store the test writes: per company a folder under indexLocationPath, an
    /// invoice (status, file data, version) and its PDF acknowledgement, which refers to it.
    /// </summary>
    public class DigitalStorageTests : IDisposable
    {
        private static readonly string Root = Setup();
        private readonly string _company = Guid.NewGuid().ToString();
        private readonly string _invoice = Guid.NewGuid().ToString();
        private readonly string _acuse = Guid.NewGuid().ToString();
        private readonly DigitalStorage.DigitalStorage _storage = new DigitalStorage.DigitalStorage();
        private const string Body = "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Version=\"3.3\"><cfdi:Emisor Rfc=\"AAA010101AAA\" /></cfdi:Comprobante>";

        private static string Setup()
        {
            string root = Path.Combine(Path.GetTempPath(), "dsl-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(Path.Combine(EntryHost.Dir, "DigitalStorage.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"indexLocationPath\" value=\"" + root + "\" /><add key=\"storageName\" value=\"Lucene\" /></appSettings></configuration>");
            Hosts.Open(ServicesHost.Program.Services);
            AppDomain.CurrentDomain.DomainUnload += (sender, e) => { if (Directory.Exists(root)) Directory.Delete(root, true); };
            return root;
        }

        public DigitalStorageTests()
        {
            Store.Place(Root, _company, _invoice, MetadataType.RootV3, DocumentType.Xml, Body,
                "<status>Cancelado</status><AdditionalDoctoDigital FileName=\"factura.xml\" PdfAcknowledgmentGuid=\"" + _acuse + "\" />");
            Store.Place(Root, _company, _acuse, MetadataType.Other, DocumentType.PDF, "<string>JVBERi0xLjQ=</string>",
                "<DocumentRef><Guid>" + _invoice + "</Guid><Comment>Declaracion PDF</Comment></DocumentRef>");
        }

        public void Dispose()
        {
            Directory.Delete(Path.Combine(Root, _company), true);
        }

        /// <summary>A session of the company, as the session service keeps it after a login.</summary>
        private string Session()
        {
            var session = new Session();
            new GlobalSession().setSession(ref session);
            new SessionDAO().SetValue(session, "ObSession", new ObSession { Guid = session.guid, Company = "Empresa", ControlTagSaci = new ControlTagSaci { GuidDSL = _company } });
            return session.guid;
        }

        [Fact]
        public void Metadata_ByCompanyAndGuid_WithAndWithoutSession()
        {
            Metadata invoice = new DocumentMetaData(new Guid(_invoice), _company).GetMetadata();
            Assert.Equal(_invoice, invoice.GuidDocument);
            Assert.Equal("AAA010101AAA", ((XmlElement)invoice.Document.Body.FirstChild).GetAttribute("Rfc"));
            Assert.Equal(MetadataType.RootV3, _storage.GetMetadataWOSession(_company, _invoice).Type);
            Assert.Equal(DocumentType.PDF, _storage.GetMetadata(Session(), _acuse).Document.Type);
            Assert.Null(_storage.GetMetadataWOSession(_company, Guid.NewGuid().ToString()));
        }

        [Fact]
        public void SearchDocument_AndsItsFieldTerms_AndGivesTheMatchingFiles()
        {
            Assert.Equal(new[] { _invoice + ".xml" }, _storage.SearchDocument(_company, "guid:" + _invoice).rows);
            List<string> acuses = _storage.SearchDocument(_company, "\"guidReference:" + _invoice + "\" \"type:Other\"").rows;
            Assert.Equal(_acuse, new DocumentMetaData(new Guid(_invoice), _company).GetMetadata(acuses.Single()).GuidDocument);
            Assert.Empty(_storage.SearchDocument(_company, "\"guidReference:" + _invoice + "\" \"type:RootV3\"").rows);
            Assert.Equal(2, _storage.SearchDocument(_company, "type:*").rows.Count);
            Assert.Equal(new[] { _acuse + ".xml" }, _storage.SearchDocument(_company, "\"appStatus:NOT Cancelado\"").rows);
            Assert.Single(_storage.SearchDocument(_company, "rfc:AAA* appStatus:cancelado").rows);
            Assert.Empty(_storage.SearchDocument(Guid.NewGuid().ToString(), "type:*").rows);
        }

        [Fact]
        public void MetadataApp_StatusFileDocumentVersion_AndReferences()
        {
            string session = Session();
            Assert.Equal("Cancelado", _storage.GetMetadataApp(session, _invoice, MetadataAppType.status));
            XmlElement file = Serializer.GetXMLElement(_storage.GetMetadataAppWOSession(_company, _invoice, MetadataAppType.FileDocument));
            Assert.Equal("factura.xml", file.GetAttribute("FileName"));
            Assert.Equal("", _storage.GetMetadataAppWOSession(_company, _acuse, MetadataAppType.status));

            var reference = _storage.GetDocumentRefs(session, _invoice).Single();
            Assert.Equal(_acuse, reference.Guid);
            Assert.Equal("Declaracion PDF", reference.Comment);
            Assert.Empty(_storage.GetDocumentRefsWOSession(_company, _acuse));

            Assert.Equal("3.3", _storage.GetDocumentFieldValues(session, "guid", new List<string> { _invoice }, new List<string> { "Version" }).Single()[1]);
            Assert.Equal("3.3", new DocumentComprobante(_company, new Guid(_invoice), Body).getComprobantVersion());
        }

        [Fact]
        public void Service_SearchesAndReadsTheStatus()
        {
            var client = new DigitalStorageClient();
            Assert.Equal(new[] { _invoice + ".xml" }, client.SearchDocument(_company, "\"guid:" + _invoice + "\"").rows);
            Assert.Equal("Cancelado", client.GetMetadataApp(Session(), _invoice, MetadataAppType.status));
        }
    }

    /// <summary>
    /// The store's files, apart from the test classes so that placing a document starts no class's setup.
    /// </summary>
    internal static class Store
    {
        /// <summary>Places a document in a company's folder of the store, as the README says.</summary>
        public static void Place(string root, string company, string guid, MetadataType type, DocumentType documentType, string body, string app)
        {
            var metadata = new Metadata
            {
                GuidDocument = guid,
                Type = type,
                Document = new Document { Type = documentType, Body = Serializer.GetXMLElement(body) },
                MetadataApp = new MetadataMetadataApp { Any = Serializer.GetXMLElement("<app>" + app + "</app>").ChildNodes.Cast<XmlElement>().ToArray() }
            };
            Directory.CreateDirectory(Path.Combine(root, company));
            File.WriteAllText(Path.Combine(root, company, guid + ".xml"), Serializer.SerializeObject(metadata));
        }
    }
}
