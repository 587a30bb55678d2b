/*
 * Streams once through an XML file and classifies it by the names of the elements it meets. It
 * returns a SchemaType holding the document kind, a schema name for some kinds, and, for CFDI, the
 * version and TipoDeComprobante attribute values.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Resources;
using System.Xml;
using ADD.DocsViewer.ViewerManager;
using System.Xml.Serialization;

namespace ADD.DocsViewer.XmlData
{
    /// <summary>
    /// The xml document.
    /// </summary>
    public static class XmlDocument
    {
        /// <summary>
        /// El atributo se refiere al subnodo que consideramos validos
        /// </summary>
        private const string XmlNodeTag = "node";

		/// <summary>
        /// Rescatar atributos del header del comprobante xml
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// The <see cref="SchemaType"/>.
        /// </returns>
        public static SchemaType GetXmlData(string fileName)
        {
            // Fields not set below keep whatever values SchemaType is constructed with.
            var sch = new SchemaType();
            XmlTextReader textReader = null;
            try
            {
                int count;
                int i;
                string version;
                string tipoComprobante;

                textReader = new XmlTextReader(fileName);
                // A null resolver keeps external DTDs and entities from being fetched.
                textReader.XmlResolver = null;
                // Reading continues to the end of the file, so if several recognized elements
                // appear, the fields set by a later one overwrite those set by an earlier one.
                while (textReader.Read())
                {
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        
                        switch (textReader.Name)
                        {
                            // For CFDI only TipoDocumento, Version and TipoComprobante are set;
                            // Schema is left as constructed.
                            case "cfdi:Comprobante":
                                sch.TipoDocumento = "CFDI";

                                count = textReader.AttributeCount;
                                // Reset for each Comprobante element, so one without these
                                // attributes stores empty strings rather than values from an
                                // earlier match.
                                version = string.Empty;
                                tipoComprobante = string.Empty;
                                if (count > 0)
                                {
                                    for (i = 0; i < count; i++)
                                    {
                                        textReader.MoveToAttribute(i);
                                        // Names are lower-cased and matched by substring, so
                                        // 'Version' and 'version' both match; if several attribute
                                        // names contain the text, the last one read wins.
                                        if (textReader.Name.ToLower().Contains("version"))
                                            version = textReader.Value;
                                        if (textReader.Name.ToLower().Contains("tipodecomprobante"))
                                            tipoComprobante = textReader.Value;
                                    }
                                }

                                sch.Version = version;
                                sch.TipoComprobante = tipoComprobante;
                                break;
                            case "BCE:Balanza":
                                sch.TipoDocumento = "Balanza";
                                sch.Schema = "Balanza";
                                break;
                            case "catalogocuentas:Catalogo":
                                sch.TipoDocumento = "Catalogo";
                                sch.Schema = "CatalogoCtas";
                                break;
                            // Both element names classify the document as DPIVA.
                            case "DD:DoctoDigital":
                            case "DPIVA:DPIVA":
                                sch.TipoDocumento = "DPIVA";
                                sch.Schema = "DPIVA";
                                break;
                            case "retenciones:Retenciones":
                                sch.TipoDocumento = "Retenciones";
                                sch.Schema = "Retenciones";
                                break;
                            // These three kinds set only TipoDocumento; Schema stays as
                            // constructed.
                            case "AuxiliarCtas:AuxiliarCtas":
                                sch.TipoDocumento = "AuxiliarCtas";
                                break;
                            case "RepAux:RepAuxFol":
                                sch.TipoDocumento = "RepAuxFol";
                                break;
                            case "PLZ:Polizas":
                                sch.TipoDocumento = "Polizas";
                                break;
                        }
                    }
                }
            }
            finally
            {
                // The null check covers the case where the reader was never created because its
                // constructor threw.
                if (textReader != null) textReader.Close();
            }
            return sch;
        }
    }
}
