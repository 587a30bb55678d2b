/*
 * Holds a voucher XML string in the shared field _xml and rewrites it in steps: the constructor
 * cleans characters, and the public methods strip blanks, rewrite keywords in the addenda, or
 * rebuild the attribute order of the comprobante element. Each method reads and overwrites _xml,
 * so each call sees the results of the calls made before it, and GetXML returns the current text.
 * Keyword rewriting works on the serialized text of the first element whose local name is
 * "addenda", kept in _addendaxml, and then puts it back into _xml. GetOrderedNamespaces turns
 * bracket-tagged namespace and schemaLocation strings into attributes keyed by sort position, and
 * OrderNamespaces uses that dictionary to rebuild the comprobante element's attributes. Several
 * steps reparse the result and throw ExceptionDSL "12033" if it no longer parses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Xml.XPath;

using System.Xml;
using System.Xml.Linq;

using DSLCommon;

namespace Delivery
{
    public class FixComprobante
    {
        /// <summary>
        /// Working document text. It is overwritten by every public method except
        /// GetOrderedNamespaces and replaceNodeValues.
        /// </summary>
        private string _xml;
        /// <summary>
        /// Serialized addenda text. It is only assigned when an addenda element is found, so it
        /// keeps any value left by an earlier call on the same instance.
        /// </summary>
        private string _addendaxml;

        /// <summary>
        /// rangos de las partes del CFDi
        /// </summary>
        private Dictionary<string, Range> rangeList;

        /// <summary>
        /// Tags recognized at the start of a schemaLocation string in TreatString; any other start
        /// is treated as "[II]".
        /// </summary>
        private List<string> listSchemas = new List<string>() { "[ID]", "[FA]", "[FD]", "[II]" };

        /// <summary>
        /// Leading letters that mark a tagged namespace entry in TreatString. The match is a
        /// case-insensitive StartsWith, and the key taken is the first two characters.
        /// </summary>
        private List<string> listNamespaces = new List<string>() { "I", "F"};

        public FixComprobante(string xml)
        {
            _xml = xml;
            rangeList = new Dictionary<string, Range>();
            rangeList.Add("[II]", new Range() { From = 1, To = 20 });
            rangeList.Add("[I]",new Range() { From = 21, To = 40 });
            rangeList.Add("[ID]", new Range() { From = 41, To = 60 });
            rangeList.Add("[FA]", new Range() { From = 201, To = 220 });
            rangeList.Add("[F]", new Range() { From = 221, To = 240 });
            rangeList.Add("[FD]", new Range() { From = 241, To = 260 });
            // Runs before any public method, so every method sees the cleaned text.
            RemoveInvalidCharacter();
        }

        private void RemoveInvalidCharacter()
        {
            _xml = DSLCommon.Util.removeInvalidCharacters(_xml);
            // The check is a case-sensitive search for the exact text Version="3.3". Any other
            // spelling of the attribute, such as single quotes, takes the second cleaning pass.
            if (!_xml.Contains("Version=\"3.3\""))
            {
                _xml = DSLCommon.Util.replaceCharacterAndEmptySpaces(_xml);
            }
        }
                        

        /// <summary>
        /// Quita los enter, tabs, y espacios al inicio y al final del comprobante
        /// </summary>
        /// <returns>Comprobante sin espacios</returns>
        public string RemoveBlanks()
        {
            // Newlines, carriage returns and tabs are removed everywhere, including inside
            // attribute values and text nodes. Only Trim is limited to the ends.
            _xml = _xml.Replace("\n", "");
            _xml = _xml.Replace("\r", "");
            _xml = _xml.Replace("\t", "");
            _xml = _xml.Trim();
            // The return value is ignored. The call exists for its throw when the stripped text no
            // longer parses.
            ValidateXML();
            return _xml;
        }

        /// <summary>
        /// Procesa el xml para reemplazar todas las palabras clave.
        /// </summary>
        public string ReplaceKeyWords(List<DictionaryFixesDictionary> dictionary)
        {
            var parsedXml = XElement.Load(new StringReader(_xml));
            // Matches the local name case-insensitively in any namespace. The query is lazy and is
            // re-run by each Count and First.
            var addenda = parsedXml.Descendants().Where(w => w.Name.LocalName.ToLower() == "addenda");
            string originalAddenda = "";
            string stringToReplace = "";
            if (addenda != null && addenda.Count() > 0)
            {
                // With more than one child node, the whole addenda element including its tag is
                // captured. With exactly one, only that child is captured.
                if (addenda.First().Nodes().Count() > 1)
                {
                    _addendaxml = addenda.First().ToString(SaveOptions.DisableFormatting);
                }
                else
                {
                    _addendaxml = addenda.First().FirstNode.ToString(SaveOptions.DisableFormatting);
                }
                
                // Serializing a descendant writes namespace declarations inherited from its
                // ancestors. Removing these and empty default declarations brings the text closer
                // to how it appears inside _xml.
                _addendaxml = _addendaxml.Replace(" xmlns:cfd=\"http://www.sat.gob.mx/cfd/2\"", "");
                _addendaxml = _addendaxml.Replace(" xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\"", "");
                _addendaxml = _addendaxml.Replace(" xmlns=\"\"", "");
                // The pre-replacement text is kept as the search key for the splice into _xml.
                originalAddenda = _addendaxml;
            }
            if (!string.IsNullOrEmpty(_addendaxml))
            {
                foreach (var item in dictionary)
                {
                    if (!string.IsNullOrEmpty(item.exceptions))
                    {
                        // exceptions is a pipe-separated list, and empty tokens are ignored. If
                        // any token occurs in the current addenda text, this entry is skipped.
                        // Example: with exceptions "A|B" and an addenda containing "B", nothing is
                        // replaced. Earlier entries may already have changed the text, so the
                        // order of the dictionary matters.
                        if (item.exceptions.Split('|').Where(w => !string.IsNullOrEmpty(w) && _addendaxml.Contains(w)).ToList().Count() <= 0)
                        {
                            _addendaxml = _addendaxml.Replace(item.value, item.valueToReplace);
                        }
                    }
                    else
                    {
                        _addendaxml = _addendaxml.Replace(item.value, item.valueToReplace);
                    }
                    // The replacement is remembered even when exceptions blocked the entry. If
                    // several entries use this value, the last one wins. If none do, the
                    // placeholder is deleted from _xml.
                    if (item.value == "%ORIGINAL_STRING%")
                    {
                        stringToReplace = item.valueToReplace;
                    }
                }
                _xml = _xml.Replace(" xmlns=\"\"", "");
                // This is a plain text replace. If originalAddenda does not appear verbatim in
                // _xml, the rewritten addenda is not inserted.
                _xml = _xml.Replace(originalAddenda, _addendaxml);
                _xml = _xml.Replace("%ORIGINAL_STRING%", stringToReplace);
                _xml = DSLCommon.Util.fixAttributesAddenda(_xml);
            }
            return _xml;
        }

        /// <summary>
        /// Reemplza los nodos que se quedan dentro de Addenda
        /// </summary>
        /// <param name="dictionary"></param>
        /// <returns></returns>
        public string ReplaceAddendaNode(List<DictionaryFixesDictionary> dictionary)
        {
            var parsedXml = XElement.Load(new StringReader(_xml));
            var addenda = parsedXml.Descendants().Where(w => w.Name.LocalName.ToLower() == "addenda");
            XDocument xDocument = null;
            if (addenda != null && addenda.Count() > 0)
            {
                // Unlike ReplaceKeyWords, both branches capture the whole addenda element, tag
                // included.
                if (addenda.First().Nodes().Count() > 1)
                {
                    _addendaxml = addenda.First().ToString(SaveOptions.DisableFormatting);
                }
                else
                {
                    _addendaxml = addenda.First().ToString(SaveOptions.DisableFormatting);
                }
            }
            // Same exception-gated replacement as ReplaceKeyWords, but without the
            // %ORIGINAL_STRING% handling.
            if (!string.IsNullOrEmpty(_addendaxml))
            {                
                foreach (var item in dictionary)
                {
                    if (!string.IsNullOrEmpty(item.exceptions))
                    {
                        if (item.exceptions.Split('|').Where(w => !string.IsNullOrEmpty(w) && _addendaxml.Contains(w)).ToList().Count() <= 0)
                        {
                            _addendaxml = _addendaxml.Replace(item.value, item.valueToReplace);
                        }
                    }
                    else
                    {
                        _addendaxml = _addendaxml.Replace(item.value, item.valueToReplace);
                    }
                }
                _xml = _xml.Replace(" xmlns=\"\"", "");
                _xml = DSLCommon.Util.fixAttributesAddenda(_xml);                
                xDocument = XDocument.Load(new StringReader(_xml));
                // Parsing the rewritten addenda throws if the replacements made it malformed.
                XElement addendaXElement = XElement.Load(new StringReader(_addendaxml));
                // Drops every attribute of the new addenda root, including namespace declarations.
                addendaXElement.RemoveAttributes();
                // Only children of the root element are searched. The first one whose expanded
                // name contains "Addenda" (case-sensitive) is replaced.
                foreach (XElement xElement in xDocument.Elements())
                {
                    if (xElement.Nodes() != null)
                    {
                        foreach (XElement xElementNode in xElement.Elements())
                        {
                            if (xElementNode.Name.ToString().Contains("Addenda"))
                            {
                                xElementNode.ReplaceWith(addendaXElement);
                                break;
                            }
                        }
                    }
                }
            }
            // xDocument stays null when there was no addenda text, and _xml is then returned
            // unchanged. XDocument.ToString does not write the XML declaration, so a declaration
            // in _xml is dropped here.
            if (xDocument != null)
            {
                _xml = xDocument.ToString(SaveOptions.DisableFormatting);
            }
            return _xml;
        }

        /// <summary>
        /// Reemplza los nodos que se quedan dentro de las etiquetas del comprobante como
        /// xsi:schemaLocation o xmlns:&lt;custom&gt;;
        /// </summary>
        /// <param name="dictionary"></param>
        /// <returns></returns>
        public string replaceNodeValues(List<DictionaryFixesDictionary> dictionary, XDocument xDocument)
        {
            string xmlAdenda = "";
            foreach (var item in dictionary)
            {
               // Value is the concatenated descendant text, so an element and its parent can both
               // match. Setting Value replaces all child nodes with one text node. Exceptions are
               // not consulted in this method.
               var elements = xDocument.Descendants().Where(w => w.Value == item.value);
                if (elements != null && elements.Count() > 0)
                {
                    foreach (var node in elements)
                    {
                        node.Value = item.valueToReplace;
                    }
                }
            }
            // Works on the passed document, which the loop above has already modified, and leaves
            // _xml untouched. Returns "" when there is no addenda.
            var addenda = xDocument.Descendants().Where(w => w.Name.LocalName.ToLower() == "addenda");
            if (addenda.Count() > 1)
            {
                // With several addenda elements, their serialized texts are concatenated, and the
                // namespace strips run on the whole accumulated text.
                foreach (var item in addenda)
                {
                    xmlAdenda += item.ToString(SaveOptions.DisableFormatting);
                    xmlAdenda = xmlAdenda.Replace(" xmlns:cfd=\"http://www.sat.gob.mx/cfd/2\"", "");
                    xmlAdenda = xmlAdenda.Replace(" xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\"", "");
                    xmlAdenda = xmlAdenda.Replace(" xmlns=\"\"", "");
                }
            }
            else if (addenda.Count() > 0)
            {
                xmlAdenda = addenda.First().ToString(SaveOptions.DisableFormatting);
                xmlAdenda = xmlAdenda.Replace(" xmlns:cfd=\"http://www.sat.gob.mx/cfd/2\"", "");
                xmlAdenda = xmlAdenda.Replace(" xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\"", "");
                xmlAdenda = xmlAdenda.Replace(" xmlns=\"\"", "");
            }
            return xmlAdenda;
        }

        public string OrderNamespaces(Dictionary<int,XAttribute> namespaces)
        {           
            XmlDocument xmlDocument = new XmlDocument();            
                xmlDocument.LoadXml(_xml);
                // Keeps the declaration text so it can be put back after XDocument serialization
                // drops it.
                var comprobanteXMLOpening = xmlDocument.FirstChild is XmlDeclaration ? xmlDocument.FirstChild.OuterXml : "";
                // Counts every existing attribute, including ones that are skipped, so leftover
                // keys follow the original attribute order.
                int indexNamespaces = 100;
                XDocument xDocument = XDocument.Load(new StringReader(_xml));
                var comprobante = xDocument.Descendants().Where(el => el.Name.LocalName.ToLower() == "comprobante");
                if (comprobante != null)
                {
                    // The query is never null. First requires at least one element named
                    // comprobante.
                    foreach (XAttribute item in comprobante.First().Attributes())
                    {
                        // An existing attribute is kept only when no supplied attribute has the
                        // same local name. For example, "cfdi" for xmlns:cfdi, "schemaLocation"
                        // for xsi:schemaLocation, and "xmlns" for a default declaration.
                        if (namespaces.Where(w => w.Value.Name.LocalName == item.Name.LocalName || w.Value.Name.LocalName == "http://www.w3.org/2001/XMLSchema-instance").Count() <= 0)
                        {
                            // This changes the caller's dictionary. If keys from 100 upward are
                            // already taken, Add throws ArgumentException.
                            namespaces.Add(indexNamespaces, item);
                        }
                        indexNamespaces++;
                    }
                    comprobante.First().RemoveAttributes();
                    foreach (var Xattribute in namespaces.OrderBy(w => w.Key))
                    {
                        comprobante.FirstOrDefault().Add(Xattribute.Value);
                    }
                    // Unlike the other methods, this output is indented.
                    _xml = xDocument.ToString();
                    // When there was no declaration, the opening is "" and Contains("") is true,
                    // so nothing is prepended.
                    if (!_xml.ToLower().Contains(comprobanteXMLOpening.ToLower()))
                    {
                        _xml = string.Format("{0}{1}", comprobanteXMLOpening, _xml);
                    }
                }
                ValidateXML();
            return _xml;
        }



        /// <summary>
        /// Example: "[FAxmlns:a=\"u\"][xmlns:b=\"w\"]" becomes key 201 → xmlns:a="u" and key 21 →
        /// xmlns:b="w". The first entry is tagged FA, range 201–220. The second has no tag and
        /// defaults to [I], range 21–40.
        /// </summary>
        public Dictionary<int, XAttribute> GetOrderedNamespaces(string namespacesString, string schemaLocation)
        {
            Dictionary<int, XAttribute> namespaces = new Dictionary<int, XAttribute>();
            List<KeyValuePair<string, string>> listNameSpacesSchema = TreatString(namespacesString, false);
            List<KeyValuePair<string, string>> listSchemaLocations = TreatString(schemaLocation, true);
            foreach (var item in listNameSpacesSchema)
            {
                try
                {
                    // Splits on '='. The URL is the second piece with its quotes removed, so
                    // anything after a second '=' is lost.
                    string prefix = item.Value.Split('=')[0];
                    string url = item.Value.Split('=')[1];
                    url = url.Replace("\"", "");
                    var rangeElements = rangeList.Where(w => w.Key == item.Key);
                    // An unknown tag gets range 0–0. Its first entry takes key 0, and a second one
                    // computes 0 again, so Add throws and the catch logs it.
                    Range rango = rangeElements.Count() <= 0 ? new Range() { From = 0, To = 0 } : rangeElements.First().Value;
                    var elementsRange = namespaces.Where(w => w.Key >= rango.From && w.Key <= rango.To);
                    // Each new entry takes the next key after the highest one already used in its
                    // range, or From if the range is empty.
                    int index = elementsRange != null && elementsRange.Count() > 0 ? elementsRange.Max(f => f.Key) : 0;
                    if (index <= 0)
                    {
                        index = rango.From;
                    }
                    else
                    {
                        index = index + 1;
                    }
                    XAttribute xmlnsHttps;
                    if (prefix.IndexOf(':') > 0)
                    {
                        // Keeps the text after the colon as the prefix. "xmlns:a" becomes an
                        // xmlns:a declaration, while a name with no colon becomes an attribute
                        // with that name.
                        prefix = prefix.Substring(prefix.IndexOf(':'), prefix.Length - prefix.IndexOf(':')).Replace(":", "");
                        xmlnsHttps = new XAttribute(XNamespace.Xmlns + prefix, XNamespace.Get(url));
                    }
                    else
                    {
                        xmlnsHttps = new XAttribute(prefix, XNamespace.Get(url));
                    }
                    namespaces.Add(index, xmlnsHttps);
                }
                catch (Exception ex)
                {
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry(namespacesString + "|" + schemaLocation + "|" + ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "GetOrderedNamespaces", null));
                }
            }
            foreach (KeyValuePair<string, string> item in listSchemaLocations)
            {
                try
                {
                    // Each schemaLocation entry becomes xsi:schemaLocation, keyed in the same way
                    // as the namespaces above.
                    XNamespace xnamespace = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
                    string url = item.Value;
                    var rangeElements = rangeList.Where(w => w.Key == item.Key);
                    Range rango = rangeElements.Count() <= 0 ? new Range() { From = 0, To = 0 } : rangeElements.First().Value;
                    var elementsRange = namespaces.Where(w => w.Key >= rango.From && w.Key <= rango.To);
                    int index = elementsRange != null && elementsRange.Count() > 0 ? elementsRange.Max(f => f.Key) : 0;
                    if (index <= 0)
                    {
                        index = rango.From;
                    }
                    else
                    {
                        index = index + 1;
                    }
                    XAttribute xschemaLocation = new XAttribute(xnamespace + "schemaLocation", url);
                    namespaces.Add(index, xschemaLocation);
                }
                catch (Exception ex)
                {
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry(_xml + "|" + ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "FixComprobanteValidaXML", null));
                }
            }
            return namespaces;
        }

        /// <summary>
        /// Se encarga de separar el string que se obtiene en schemaLocation o namespaces de cada uno de los datos
        /// que compone el xml del comprobante.
        /// </summary>
        /// <param name="treatString"></param>
        /// <returns></returns>
        private List<KeyValuePair<string, string>> TreatString(string treatString, bool isSchemaLocation)
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            if (isSchemaLocation)
            {
                // Only one entry is produced. The key is the first four characters when they match
                // a listed tag, otherwise "[II]". After the key is removed, all brackets are
                // stripped from the rest.
                string key = listSchemas.Where(w => treatString.ToLower().StartsWith(w.ToLower())).Count() > 0 ? treatString.Substring(0, 4) : "[II]";
                treatString = treatString.Replace(key, "").Replace("[", "").Replace("]", "");
                list.Add(new KeyValuePair<string, string>(key, treatString));
            }
            else
            {
                // Adjacent "][" marks the boundary between entries. Each piece loses its brackets
                // and any leading two-character tag.
                treatString = treatString.Replace("][", "]@@[");
                string[] keyValuePairs = Regex.Split(treatString, Regex.Escape("@@"));
                foreach (string item in keyValuePairs)
                {
                    string key = "";
                    string namespaceString = item.Replace("[", "").Replace("]", "");
                    if (listNamespaces.Where(w => namespaceString.ToLower().StartsWith(w.ToLower())).Count() > 0)
                    {
                        // Replace removes every occurrence of the two characters, not only the
                        // leading one.
                        key = namespaceString.Substring(0,2);
                        namespaceString = namespaceString.Replace(key, "");
                    }
                    else
                    {
                        key = "[I]";
                    }                    
                    // Removing "|" lets a one-letter tag written as "I|" map to "[I]".
                    list.Add(new KeyValuePair<string, string>("[" + key.Replace("|", "") + "]", namespaceString));
                }
            }
            return list;
        }

        /// <summary>
        /// Valida que el xml que se obtiene de generar el comprobante con el fix
        /// sea válido.
        /// </summary>
        /// <returns>siempre false; si no es válido lanza ExceptionDSL</returns>
        private bool ValidateXML()
        {
            // Always returns false. Its only effect is the throw on a document that is not
            // well-formed. No schema check is done.
            bool respuesta = false;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(_xml);
            }
            catch (Exception ex)
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Write(new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry(_xml + "|" + ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "FixComprobanteValidaXML", null));
                throw new DSLCommon.ExceptionDSL("12033", "12033");
            }
            return respuesta;
        }

        /// <summary>
        /// Returns the text as changed by all calls so far.
        /// </summary>
        public string GetXML()
        {
            return _xml;
        }
    }

    /// <summary>
    /// Bounds are inclusive. Keys are matched with From &lt;= key &lt;= To.
    /// </summary>
    public class Range
    {
        public int From { get; set; }
        public int To { get; set; }
    }
}
