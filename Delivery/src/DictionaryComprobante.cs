/*
 * Resolves the list of text fixes for one stored document. It reads the document's version, picks
 * the matching DictionaryFixes XML file under a configured folder, loads that file through
 * DictionaryFixHandler's cache, and fills in the replacement value of each entry marked special.
 * Special values come from the stamping services, keyed by the document and session GUIDs held in
 * the fields. GetDictionary sets _version before any special value is resolved, and
 * GetTypeOfVersion depends on that.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel.Channels;
using CFDStamp;
using DigitalStorage;
using DigitalStorage.Documents;
using DSLCommon;
using DSLCommon.Interface;
using SaciReferences.ConfigurationServices;

namespace Delivery
{
	public class DictionaryComprobante
	{
        private IDocumentBase _comprobante;
        private Guid _guidDocument;
        private string _version;
        private string _dictionaryFile = null;
        private string _pathDictionary;
        private string _guidSession;
        private string _stringComprobante;

        private const string STR_COMPANY = "company";
        private const string STR_SESSION = "session";

        public DictionaryComprobante(IDocumentBase comprobante, Guid guidDocument, string guidSession)
        {
            _comprobante = comprobante;
            _guidDocument = guidDocument;

            var configurationClient = new ConfigurationClient();
            // Both constructors read the dictionary folder from the pathDictionaryFix key in the
            // Delivery/AppSettings configuration, and the cast assumes that value is a string.
            _pathDictionary = (string)configurationClient.GetValue("Delivery", "AppSettings", "pathDictionaryFix");

            _guidSession = guidSession;
        }

        public DictionaryComprobante(string comprobante, Guid guidDocument, string guidSession)
        {
            // Only this constructor sets _stringComprobante, which the Lucene branch of
            // GetDictionary passes to DocumentComprobante; after the other constructor that
            // argument is null.
            _stringComprobante = comprobante;
            _guidDocument = guidDocument;

            var configurationClient = new ConfigurationClient();
            _pathDictionary = (string)configurationClient.GetValue("Delivery", "AppSettings", "pathDictionaryFix");

            _guidSession = guidSession;
        }

        public List<DictionaryFixesDictionary> GetDictionary(string indexGuid = "")
        {
            var dictDic = new List<DictionaryFixesDictionary>();
            

            // The session's active storage decides where the version comes from. A Lucene store
            // parses it from the document itself, and any other store asks DigitalStorage for the
            // Version field.
            if (StorageTypeList.getActualStorageName(_guidSession, STR_SESSION, false).Equals("Lucene"))
            {
                DigitalStorage.Documents.DocumentComprobante docComp = new DigitalStorage.Documents.DocumentComprobante(indexGuid, _guidDocument, _stringComprobante);
                this._version = docComp.getComprobantVersion();
            }
            else
            {
                var digiStorage = new DigitalStorage.DigitalStorage();
                // Queries by the guid field for this one document and one requested field. First()
                // throws if no row comes back, and index 1 of the row is taken as the version.
                _version = digiStorage.GetDocumentFieldValues(_guidSession, "guid", new List<string> { _guidDocument.ToString() }, new List<string> { "Version" }).First()[1];
            }

            // Maps the version to a file suffix, e.g. "2.2" gives DictionaryFixes22.xml and "3.3"
            // gives DictionaryFixes33.xml; any other version, "3.0" included, leaves the suffix
            // empty and selects DictionaryFixes.xml.
            var tmpVersion = string.Empty;
            if (_version == "2.0" || _version == "2.2")
            {
                tmpVersion = "22";
            }
            else if (_version == "3.2")
            {
                tmpVersion = "32";
            }
            else if (_version == "3.3")
            {
                tmpVersion = "33";
            }

            _dictionaryFile = Path.Combine(_pathDictionary, "DictionaryFixes" + tmpVersion + ".xml");

            var dictionaryFixes = DictionaryFixHandler.GetDictionaryFromCache(_dictionaryFile);

            // A null result from the cache yields an empty list rather than an exception.
            if (dictionaryFixes != null)
            {
                foreach (var element in dictionaryFixes.Dictionary)
                {
                    // For special entries, value holds a keyword and the resolved text is stored
                    // in valueToReplace; each call opens new stamping service clients.
                    if (element.isSpecial)
                        element.valueToReplace = GetSpecialValue(element.value);
                }

                dictDic = dictionaryFixes.Dictionary.ToList();
            }

            return dictDic;
        }

        private string GetSpecialValue(string keyWord)
        {
            var stamp = new StampService();
            var stampXsd = new StampServiceDocStyle();
            var version = GetTypeOfVersion();
            string special = string.Empty;
            // Recognises three keywords; any other keyword returns an empty string.
            switch (keyWord)
            {
                case "%ORIGINAL_STRING%":
                    special = stamp.GetOriginalString(_guidSession, _guidDocument.ToString(), version);
                    special = Util.ParseString2(special);
                    break;
                case "%DIGITAL_SIGNATURE%":
                    special = stamp.GetSello(_guidSession, _guidDocument.ToString());
                    break;
                case "%OBTENER_UUID%":
                    const string paramsTemplate = "<params version='{0}'><param type='document' key='id' value='{1}'/><param type='session' key='id' value='{2}'/></params>";
                    var strParams = string.Format(paramsTemplate, "1.1", _guidDocument.ToString(), _guidSession.ToString());
                    var strTimbreItems = stampXsd.GetTimbreItems(strParams);
                    if (strTimbreItems != null && strTimbreItems != "")
                    {
                        var xmltn = new System.Xml.XmlDocument();
                        xmltn.LoadXml(strTimbreItems);
                        // The quoted names inside the predicates are string literals, which XPath
                        // treats as true, so the match rests on the key='UUID' attribute of a
                        // second-level element; if none has it, reading Attributes throws.
                        special = xmltn.SelectSingleNode("/*['Results']/*['Result'][@key='UUID']").Attributes["value"].InnerXml;
                    }
                    break;
            }

            return special;
        }

        private MetadataType GetTypeOfVersion()
        {
            var version = MetadataType.Base;

            // Versions 3.0, 3.2 and 3.3 use RootV3 metadata, 2.0 and 2.2 use RootV2, and anything
            // else, null included, falls back to Base.
            if (_version == "3.0" || _version == "3.2" || _version == "3.3")
            {
                version = MetadataType.RootV3;
            }
            else if (_version == "2.0" || _version == "2.2")
            {
                version = MetadataType.RootV2;
            }

            return version;
        }
	}
}
