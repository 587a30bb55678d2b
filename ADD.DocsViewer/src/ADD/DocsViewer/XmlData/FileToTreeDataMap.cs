/*
 * Reads an XML file into a WinForms tree and flattens that tree into shared static results: a list
 * of dotted-key attribute values, a list of repeated-row grids, and, for CFDI concept lines, a
 * Conceptos object with their transferred taxes. The one-argument LoadXmlFileInTreeView builds an
 * off-screen tree. CallRecursive then hands each top node to AddNodeRecursive, which walks the
 * tree depth-first, adds entries and calls LoadListXML33Doc when it reaches the concepts node. The
 * two-argument overload only fills a caller's TreeView and maps nothing. Results accumulate across
 * loads, so CleanDataMap must run before each new file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using ADD.DocsViewer.XmlData.Factura33;
using Concepto = ADD.DocsViewer.XmlData.Factura33.Concepto;

namespace ADD.DocsViewer.XmlData
{
    /// <summary>
    /// The file to data mapped.
    /// </summary>
    public static class FileToTreeDataMap
    {
        #region Fields
        //
        // Valores obtenidos en generales
        //
        /// <summary>
        /// The map result.
        /// </summary>
        static List<KeyValuePair<string, string>> _mapresult = new List<KeyValuePair<string, string>>();

        //
        // Valores obtenidos en grids 
        //
        /// <summary>
        /// The map grids.
        /// </summary>
        static List<KeyValuePair<string, List<DataMapGridValue>>> _mapGrids = new List<KeyValuePair<string, List<DataMapGridValue>>>();

        /// <summary>
        /// The _conceptos docs xm l 33.
        /// </summary>
        static Conceptos _conceptosDocsXML33 = new Conceptos();
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the map result.
        /// </summary>
        public static List<KeyValuePair<string, string>> MapResult
        {
            get { return _mapresult; }
            // Replacing the list also changes what GetDataMapValues and AddNodeRecursive use,
            // since they all read this same static field.
            set { _mapresult = value; }
        }

        /// <summary>
        /// Gets or sets the map grids.
        /// </summary>
        public static List<KeyValuePair<string, List<DataMapGridValue>>> MapGrids
        {
            // MapGrids and GetDataMapGridValues both read and write the same _mapGrids field.
            get { return _mapGrids; }
            set { _mapGrids = value; }
        }

        /// <summary>
        /// Gets or sets the _conceptos docs xm l33.
        /// </summary>
        public static Conceptos LConceptos
        {
            get { return _conceptosDocsXML33; }
            set { _conceptosDocsXML33 = value; }
        }
        #endregion
        #region Clean Properties
        /// <summary>
        /// Limpiar los valores que se mapearon del archivo
        /// </summary>
        public static void CleanDataMap()
        {
            // The two lists are cleared in place, so references obtained earlier from MapResult or
            // MapGrids see them emptied. The Conceptos object is replaced instead, so an earlier
            // reference from LConceptos keeps its old concepts.
            _mapresult.Clear();
            _mapGrids.Clear();
            _conceptosDocsXML33 = new Conceptos();
        }
        #endregion
        /// <summary>
        /// The get data map values.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        public static List<KeyValuePair<string, string>> GetDataMapValues()
        {
            // Returns the live list rather than a copy, so a later load or CleanDataMap changes
            // what the caller holds.
            return _mapresult;
        }

        /// <summary>
        /// Gets the data map grid values.
        /// </summary>
        public static List<KeyValuePair<string, List<DataMapGridValue>>> GetDataMapGridValues
        {
            get { return _mapGrids; }
            set { _mapGrids = value; }
        }

        /// <summary>
        /// Método que solamente carga el xml al tree view, utiliza la propiedad Recursiva en caso de documentos XML
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        public static void LoadXmlFileInTreeView(string fileName)
        {
            // The tree is a local, off-screen structure used only as input to the mapping pass at
            // the end.
            var xmlTree = new TreeView();

            XmlTextReader xmlReader = null;
            try
            {
                //Begin Update the Tree View
                xmlTree.BeginUpdate();

                // Mediante el xml reader level los xml.
                xmlReader = new XmlTextReader(fileName);
                // A null resolver keeps the reader from fetching external DTDs or entities that
                // the file references.
                xmlReader.XmlResolver = null;

                // The root carries the file name as text and has no Tag. It is only ever passed to
                // AddNodeRecursive as a parent, so the attribute loop there never reads its
                // missing Tag.
                TreeNode parentNode = new TreeNode(fileName);
                xmlTree.Nodes.Add(parentNode);

                // parentNode tracks the innermost open element. A start tag with content descends
                // into its new node and an end tag climbs back, so the tree mirrors the XML
                // nesting.
                while (xmlReader.Read())
                {
                    // A fresh list for each node; it becomes the node's Tag, and AddNodeRecursive
                    // and LoadListXML33Doc read attributes from it.
                    var lAttributes = new List<Tuple<string, string>>();
                    // Definir que es el tipo de Element del node
                    TreeNode node = null;
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Captured before moving onto the attributes, because once the reader sits
                        // on an attribute, IsEmptyElement no longer describes the element.
                        bool isEmptyElement = xmlReader.IsEmptyElement;

                        System.Text.StringBuilder attribText = new System.Text.StringBuilder();
                        attribText.Append(xmlReader.Name);

                        int attribCount = xmlReader.AttributeCount;

                        if (attribCount > 0)
                        {
                            // Only a trailing space is added to the text, never the attributes. A
                            // node with attributes reads like 'cfdi:Emisor ', while one without
                            // has no space, and the exact text comparisons in AddNodeRecursive
                            // depend on this.
                            attribText.Append(" ");
                            for (int i = 0; i < attribCount; i++)
                            {
                                xmlReader.MoveToAttribute(i);
                                lAttributes.Add(new Tuple<string, string>(xmlReader.Name, xmlReader.Value));
                            }
                        }

                        // A self-closing element produces no EndElement, so it is attached without
                        // descending into it; descending would leave the parent pointer one level
                        // too deep.
                        if (isEmptyElement)
                        {
                            node = new TreeNode(attribText.ToString());
                            node.Tag = lAttributes;

                            parentNode.Nodes.Add(node);
                        }
                        else
                        {
                            node = new TreeNode(attribText.ToString());
                            node.Tag = lAttributes;

                            if (parentNode == null)
                            {
                                parentNode = new TreeNode();
                            }
                            parentNode.Nodes.Add(node);
                            // Moves into the node just added, so the element's children and text
                            // go under it until its EndElement arrives.
                            parentNode = parentNode.Nodes[parentNode.Nodes.Count - 1];
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        // After the document element closes, parentNode is back on the file-name
                        // root.
                        parentNode = parentNode.Parent;
                    }
                    else if (xmlReader.NodeType != XmlNodeType.XmlDeclaration)
                    {
                        // Returning here still runs the finally block, but it skips the
                        // CallRecursive mapping pass below.
                        if (xmlReader.NodeType == XmlNodeType.None)
                        {
                            return;
                        }
                        if (xmlReader.NodeType == XmlNodeType.Text)
                        {
                            // Text content is kept only as the tooltip of the current open
                            // element; if an element has several text nodes, the last one wins.
                            parentNode.ToolTipText = xmlReader.Value;
                        }
                    }
                }
            }
            finally
            {
                xmlTree.EndUpdate();
                xmlReader.Close();
            }
            // Mapping runs only once the reader is closed and the whole tree exists, because
            // AddNodeRecursive inspects sibling and child nodes.
            CallRecursive(xmlTree);
        }

        /// <summary>
        /// The call recursive.
        /// </summary>
        /// <param name="treeView">
        /// The tree view.
        /// </param>
        private static void CallRecursive(TreeView treeView)
        {
            // Only the file-name root sits at top level, so this makes one call that walks the
            // whole document.
            foreach (TreeNode n in treeView.Nodes)
            {
                AddNodeRecursive(n);
            }
        }

        /// <summary>
        /// The add node recursive.
        /// </summary>
        /// <param name="treeNode">
        /// The tree node.
        /// </param>
        private static void AddNodeRecursive(TreeNode treeNode)
        {
            // A leaf adds nothing by itself; its attributes are recorded when its parent iterates
            // over it.
            if (treeNode.Nodes.Count > 0)
            {
                List<DataMapGridValue> _LDataMapGridValue = new List<DataMapGridValue>();
                string gridKey = string.Empty;
                int count = treeNode.Nodes.Count;
                string TitleGrid = treeNode.Nodes[0].Text;

                // Each element's attributes are added before its children are visited, so the
                // Comprobante values are already in the list when the concepts node is reached.
                // Any key containing the text matches, and the first one in the list wins, which
                // includes entries left from an earlier file if CleanDataMap was not called.
                string _TipoDeComprobante = (from p in _mapresult where p.Key.Contains("TipoDeComprobante") select p.Value).FirstOrDefault();
                bool isGrid = false;
                // Because && binds tighter than ||, this is a grid when the first two children
                // have the same text, or when the first child's text contains any listed name,
                // even with a single child. Contains also matches longer names, e.g.
                // 'cfdi:Conceptos' contains 'Concepto'. Only the first child's name is checked, so
                // every child of a grid parent becomes a row.
                if (count > 1 && TitleGrid.Equals(treeNode.Nodes[0].NextNode.Text) || TitleGrid.Contains("Concepto") || TitleGrid.Contains("OtrosPagos") || TitleGrid.Contains("Percepcion") || TitleGrid.Contains("Deduccion") || TitleGrid.Contains("Incapacidad") || TitleGrid.Contains("HorasExtra") || TitleGrid.Contains("SeparacionIndemnizacion") || TitleGrid.Contains("EntidadSNCF") || TitleGrid.Contains("CompensacionesSaldosAFavor") || TitleGrid.Contains("OtroPago") || TitleGrid.Contains("DoctoRelacionado") || TitleGrid.Contains("DoctoRelacionados") || TitleGrid.Contains("CfdiRelacionados") || TitleGrid.Contains("CfdiRelacionado") || TitleGrid.Contains("ImpRetenidos") || TitleGrid.Contains("Traslado"))
                {
                    //Empezar a hacer Grid
                    TreeNode childGrid = treeNode.Nodes[0];
                    isGrid = true;

                    // Keys use only the text from the first colon onward, and the regex later
                    // strips all non-alphanumerics. For example, parent 'cfdi:Conceptos' and first
                    // child 'cfdi:Concepto ' give ':Conceptos' and ':Concepto ', and so gridKey
                    // 'Conceptos.Concepto'. Text without a colon is used whole.
                    int start = childGrid.Parent.Text.IndexOf(':');
                    if (start < 0) start = 0;
                    int end = childGrid.Parent.Text.Length;

                    string parentGridKey = childGrid.Parent.Text.Substring(start, end - start);

                    int childGridStart = childGrid.Text.IndexOf(':');


                    int childGridEnd = childGrid.Text.Length;
                    string childGridKey = "";
                    try
                    {
                        if (childGridStart < 0) childGridStart = 0;
                        childGridKey = childGrid.Text.Substring(childGridStart, childGridEnd - childGridStart);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }

                    gridKey = Regex.Replace(parentGridKey, "[^0-9a-zA-Z]+", "") + "." + Regex.Replace(childGridKey, "[^0-9a-zA-Z]+", "");
                }

                // Rows are numbered from 1 in child order and count every child, including ones
                // with no attributes, so row numbers in a grid can skip values.
                int row = 0;
                foreach (TreeNode nodeTreeView in treeNode.Nodes)
                {
                    row++;
                    // Every node built by the loader has a list Tag, possibly empty; an empty list
                    // adds nothing for that child, but its own children are still visited below.
                    List<Tuple<string, string>> tuples = nodeTreeView.Tag as List<Tuple<string, string>>;
                    foreach (Tuple<string, string> t in tuples)
                    {
                        int start = nodeTreeView.Parent.Text.IndexOf(':');
                        if (start < 0) start = 0;
                        int end = nodeTreeView.Parent.Text.Length;

                        string parentGridKey = nodeTreeView.Parent.Text.Substring(start, end - start);

                        // Subnode - variable*
                        int subNodeStart = nodeTreeView.Text.IndexOf(':');
                        if (subNodeStart < 0) subNodeStart = 0;
                        //Subnode - nodo
                        int subNodeEnd = nodeTreeView.Text.Length;

                        string subNodeKey = nodeTreeView.Text.Substring(subNodeStart, subNodeEnd - subNodeStart);
                        // The key is parent.child.attribute. For example, Rfc='X' on 'cfdi:Emisor
                        // ' under 'cfdi:Comprobante ' gives 'Comprobante.Emisor.Rfc' with value
                        // 'X'. For children of the root, the parent text is the file name, treated
                        // the same way. Repeated elements give duplicate keys, and the list keeps
                        // all of them in document order.
                        var result = new KeyValuePair<string, string>(Regex.Replace(parentGridKey, "[^0-9a-zA-Z]+", "") + "." + Regex.Replace(subNodeKey, "[^0-9a-zA-Z]+", "") + "." + t.Item1, t.Item2);

                        // Grid values are recorded in addition to the flat list, not instead of
                        // it.
                        if (isGrid)
                        {
                            var resultGrid = new DataMapGridValue() { Row = row, Key = result.Key, Value = result.Value };
                            _LDataMapGridValue.Add(resultGrid);
                        }

                        _mapresult.Add(result);
                    }
                    // Recursing after the child's own attributes makes the flat list pre-order: an
                    // element's entries come before those of its descendants.
                    AddNodeRecursive(nodeTreeView);
                }

                // A grid whose children carry no attributes is not stored, and its key comes from
                // the first child only.
                if ((isGrid && _LDataMapGridValue.Count > 0))
                    _mapGrids.Add(new KeyValuePair<string, List<DataMapGridValue>>(gridKey, _LDataMapGridValue));

                // An exact match, so it holds only when the Conceptos element has no attributes
                // and therefore no trailing space. Concepts are extracted after the loop above has
                // already recursed into them.
                if (treeNode.Text.Equals("cfdi:Conceptos"))
                {
                    if(_TipoDeComprobante=="I"|| _TipoDeComprobante == "E")
                        LoadListXML33Doc(treeNode);
                }


            }
        }

        /// <summary>
        /// The load list xml 33 doc.
        /// </summary>
        /// <param name="treeNode">
        /// The tree node.
        /// </param>
        private static void LoadListXML33Doc(TreeNode treeNode)
        {
            // Builds one Concepto for each child whose text contains 'cfdi:Concepto' and appends
            // it to the shared Conceptos.
            foreach (TreeNode nConcepto in treeNode.Nodes)
            {
                if (nConcepto.Text.Contains("cfdi:Concepto") && nConcepto.Tag != null)
                {
                    List<Tuple<string, string>> LTag = nConcepto.Tag as List<Tuple<string, string>>;
                    // Each lookup takes the first attribute with exactly this case-sensitive name;
                    // a missing attribute becomes an empty string in the Concepto below, never
                    // null.
                    var ClaveProdServ = LTag.Where(l => l.Item1.Equals("ClaveProdServ")).FirstOrDefault();
                    var NoIdentificacion = LTag.Where(l => l.Item1.Equals("NoIdentificacion")).FirstOrDefault();
                    var Cantidad = LTag.Where(l => l.Item1.Equals("Cantidad")).FirstOrDefault();
                    var ClaveUnidad = LTag.Where(l => l.Item1.Equals("ClaveUnidad")).FirstOrDefault();
                    var Unidad = LTag.Where(l => l.Item1.Equals("Unidad")).FirstOrDefault();
                    var Descripcion = LTag.Where(l => l.Item1.Equals("Descripcion")).FirstOrDefault();
                    var ValorUnitario = LTag.Where(l => l.Item1.Equals("ValorUnitario")).FirstOrDefault();
                    var Importe = LTag.Where(l => l.Item1.Equals("Importe")).FirstOrDefault();
                    var Descuento = LTag.Where(l => l.Item1.Equals("Descuento")).FirstOrDefault();

                    Concepto xConcepto = new Concepto
                    {
                        ClaveProdServ = ClaveProdServ == null ? "" : ClaveProdServ.Item2,
                        NoIdentificacion = NoIdentificacion == null ? "" : NoIdentificacion.Item2,
                        Cantidad = Cantidad == null ? "" : Cantidad.Item2,
                        ClaveUnidad = ClaveUnidad == null ? "" : ClaveUnidad.Item2,
                        Unidad = Unidad == null ? "" : Unidad.Item2,
                        Descripcion = Descripcion == null ? "" : Descripcion.Item2,
                        ValorUnitario = ValorUnitario == null ? "" : ValorUnitario.Item2,
                        Importe = Importe == null ? "" : Importe.Item2,
                        Descuento = Descuento == null ? "" : Descuento.Item2
                    };



                    // Only the Impuestos > Traslados > Traslado path is read; any other children
                    // of the concept or of Impuestos are ignored.
                    if (nConcepto.Nodes.Count > 0)
                    {
                        foreach (TreeNode nImpuestos in nConcepto.Nodes)
                        {
                            if (nImpuestos.Text.Contains("cfdi:Impuestos"))
                            {
                                foreach (TreeNode nTraslados in nImpuestos.Nodes)
                                {
                                    if (nTraslados.Text.Contains("cfdi:Traslados"))
                                    {
                                        foreach (TreeNode nTraslado in nTraslados.Nodes)
                                        {
                                            // Every loader-built node has a Tag, so each child of
                                            // Traslados, whatever its name, becomes a Traslado.
                                            if (nTraslado.Tag != null)
                                            {
                                                List<Tuple<string, string>> LTagTraslado = nTraslado.Tag as List<Tuple<string, string>>;
                                                var Base = LTagTraslado.Where(l => l.Item1.Equals("Base")).FirstOrDefault();
                                                var Impuesto = LTagTraslado.Where(l => l.Item1.Equals("Impuesto")).FirstOrDefault();
                                                var TipoFactor = LTagTraslado.Where(l => l.Item1.Equals("TipoFactor")).FirstOrDefault();
                                                var TasaOCuota = LTagTraslado.Where(l => l.Item1.Equals("TasaOCuota")).FirstOrDefault();
                                                // This is the tax node's own Importe, kept apart
                                                // from the concept's Importe read above.
                                                var ImporteTraslado = LTagTraslado.Where(l => l.Item1.Equals("Importe")).FirstOrDefault();


                                                Traslado xTraslado = new Traslado
                                                {
                                                    Base = Base == null ? "" : Base.Item2,
                                                    Impuesto = Impuesto == null ? "" : Impuesto.Item2,
                                                    TipoFactor = TipoFactor == null ? "" : TipoFactor.Item2,
                                                    TasaOCuota = TasaOCuota == null ? "" : TasaOCuota.Item2,
                                                    Importe = ImporteTraslado == null ? "" : ImporteTraslado.Item2
                                                };
                                                xConcepto.LTraslados.Add(xTraslado);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Appended after its taxes, so the Concepto is added complete.
                    _conceptosDocsXML33.LConceptos.Add(xConcepto);
                }
            }
        }

        /// <summary>
        /// Método que solamente carga el xml al tree view
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        public static void LoadXmlFileInTreeView(TreeView treeView, string fileName)
        {
            // Same streaming build as the one-argument overload, but into the caller's TreeView,
            // with no mapping pass. Existing nodes are not cleared, so each call adds another
            // file-name root.
            XmlTextReader xmlReader = null;
            try
            {
                //Begin Update the Tree View
                treeView.BeginUpdate();

                // Mediante el xml reader level los xml.
                xmlReader = new XmlTextReader(fileName);
                // No external DTDs or entities are fetched.
                xmlReader.XmlResolver = null;

                TreeNode parentNode = new TreeNode(fileName);
                treeView.Nodes.Add(parentNode);

                while (xmlReader.Read())
                {
                    var lAttributes = new List<Tuple<string, string>>();
                    // Definir que es el tipo de Element del node
                    TreeNode node = null;
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        // Read before the attribute loop moves the reader off the element.
                        bool isEmptyElement = xmlReader.IsEmptyElement;

                        System.Text.StringBuilder attribText = new System.Text.StringBuilder();
                        attribText.Append(xmlReader.Name);

                        int attribCount = xmlReader.AttributeCount;

                        if (attribCount > 0)
                        {
                            attribText.Append(" ");
                            for (int i = 0; i < attribCount; i++)
                            {
                                xmlReader.MoveToAttribute(i);
                                lAttributes.Add(new Tuple<string, string>(xmlReader.Name, xmlReader.Value));
                            }
                        }

                        // Self-closing elements get no EndElement, so the parent pointer must not
                        // descend into them.
                        if (isEmptyElement)
                        {
                            node = new TreeNode(attribText.ToString());
                            node.Tag = lAttributes;

                            parentNode.Nodes.Add(node);
                        }
                        else
                        {
                            node = new TreeNode(attribText.ToString());
                            node.Tag = lAttributes;

                            if (parentNode == null)
                            {
                                parentNode = new TreeNode();
                            }
                            parentNode.Nodes.Add(node);
                            parentNode = parentNode.Nodes[parentNode.Nodes.Count - 1];
                        }
                    }
                    else if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        // Climbs back to the enclosing element's node.
                        parentNode = parentNode.Parent;
                    }
                    else if (xmlReader.NodeType != XmlNodeType.XmlDeclaration)
                    {
                        if (xmlReader.NodeType == XmlNodeType.None)
                        {
                            // Leaves through the finally block, which still ends the update and
                            // closes the reader.
                            return;
                        }
                        if (xmlReader.NodeType == XmlNodeType.Text)
                        {
                            parentNode.ToolTipText = xmlReader.Value;
                        }
                    }
                }
            }
            finally
            {
                treeView.EndUpdate();
                xmlReader.Close();
            }
        }
    }
}
