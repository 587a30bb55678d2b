/*
 * Hosts every loaded document in one docking window. At construction each document from
 * DocumentManager gets either a dedicated accounting report form or, when it has a schema
 * configuration, a rendered pane, an XML pane and a field tree built from that configuration. Only
 * the first document is shown at start. The bottom list switches between documents by file name,
 * which is also the key held in _currentDoc that every button and tree handler uses to find the
 * active document. Checking tree nodes hides or shows the matching controls and grid columns and
 * records each choice in AttributeControlStatus, and ShowCfgAttribute reapplies those choices once
 * the panes exist.
 */
using ADD.DocsViewer.Documentos;
using ADD.DocsViewer.Report;
using ADD.DocsViewer.TreeViewData;
using ADD.DocsViewer.ViewerManager;
using ADD.DocsViewer.Viewer;
using ADD.DocsViewer.XmlData;
using ADD.DTO.CatalogoDocs;
using ADD.SchemaDocs.AuxiliarCuentas;
using ADD.SchemaDocs.AuxiliarFolio;
using ADD.SchemaDocs.Balanza;
using ADD.SchemaDocs.CatalogoCuentas;
using ADD.SchemaDocs.Config;
using ADD.SchemaDocs.EmisionPolizas;
using ADD.SchemaDocs.Generico;
using ManagePdf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.DocsViewer
{
    public partial class FrmViewer : Form
    {
        /// <summary>
        /// Tree pane of the document most recently passed to LoadDocument. LoadTreeView adds its
        /// nodes here, so LoadDocument must create it first. Each document's own tree pane is kept
        /// on its DocViewerElement.
        /// </summary>
        private DatosJsonTool treeviewDatos;
        private DocumentosCargadosTool documentos;
        /// <summary>
        /// Rendered pane under construction in LoadDocument. It is replaced for every schema-driven
        /// document, and the finished pane is stored on that document's element.
        /// </summary>
        private DocumentViewer documento;
        /// <summary>
        /// Marker text: containers, sub-containers and data entries whose title, Etiqueta or label
        /// contain it get no node in the field tree.
        /// </summary>
        private const string _removeLines = "vacío";
        /// <summary>
        /// File name of the document on screen. DocumentManager.GetDocument takes file names as
        /// keys, so every handler resolves the active document through this value.
        /// </summary>
        private string _currentDoc;

        public FrmViewer()
        {
            InitializeComponent();
            // The metadata list is read by position, paired with the document at the same index of
            // this list.
            List<DocViewerElement> documents = DocumentManager.Clone();
            List<Metadatos> metadatosList = DocumentManager.CloneMetadatos();
            int index = 0;
            foreach (DocViewerElement doc in documents)
            {
                // With no schema configuration the document is an accounting report with its own
                // form. Otherwise its panes are built from the configuration.
                if (string.IsNullOrEmpty(doc.DocSchemaConfig))
                {
                    LoadDocumentWithOutSchema(doc);
                }
                else
                {
                    // When no metadata was supplied at all, schema documents are loaded with null
                    // metadata.
                    if (metadatosList.Count > 0)
                    {
                        LoadDocument(doc, metadatosList[index]);
                    }
                    else
                    {
                        LoadDocument(doc, null);
                    }
                }
                // The index also advances for schema-less documents, so metadata entry n belongs
                // to document n of the cloned list, not to the n-th schema document.
                index++;
            }



            // Only the first document is shown at start. The rest stay loaded but hidden until
            // they are picked in the document list.
            DocViewerElement docFirst = DocumentManager.GetDocumentFirstDocument();
            if (string.IsNullOrEmpty(docFirst.DocSchemaConfig))
            {
                // Each accounting type has its own form on the element. An unknown type shows
                // nothing and leaves _currentDoc unset.
                switch (docFirst.TypeSchema.TipoDocumento)
                {
                    case "AuxiliarCtas":

                        _currentDoc = docFirst.FileName;
                        docFirst.AuxiliarCuenta.Show(dockPanel);
                        docFirst.AuxiliarCuenta.Text = docFirst.FileName;
                        break;
                    case "RepAuxFol":

                        _currentDoc = docFirst.FileName;
                        docFirst.AuxiliarFolio.Show(dockPanel);
                        docFirst.AuxiliarFolio.Text = docFirst.FileName;
                        break;
                    case "Polizas":

                        _currentDoc = docFirst.FileName;
                        docFirst.EmisionPoliza.Show(dockPanel);
                        docFirst.EmisionPoliza.Text = docFirst.FileName;
                        break;
                    case "Balanza":

                        _currentDoc = docFirst.FileName;
                        docFirst.BalanzaComp.Show(dockPanel);
                        docFirst.BalanzaComp.Text = docFirst.FileName;
                        break;
                    case "Catalogo":

                        _currentDoc = docFirst.FileName;
                        docFirst.CatalogoCtas.Show(dockPanel);
                        docFirst.CatalogoCtas.Text = docFirst.FileName;
                        break;
                    default:
                        break;
                }
                ListDocuments();
            }
            else
            {
                _currentDoc = docFirst.FileName;
                // Button handlers are wired here only for the first document; ShowDynamicDocument
                // wires the others when they are shown. btnXML opens the file in an external
                // program, not in the in-pane XML viewer.
                docFirst.DocumentViewer.btnXML.Click += BtnVerXML_Click;
                docFirst.DocumentXmlViewer.btnCerrar.Click += BtnCerrar_Click;
                docFirst.DocumentViewer.btnImprimir.Click += BtnImprimir_Click;
                docFirst.DocumentViewer.Text = docFirst.FileName;
                docFirst.DocumentViewer.Show(dockPanel);
                docFirst.TreeViewer.Show(dockPanel);
                ListDocuments();
            }

            // Stored visibility choices are applied last. ShowCfgAttribute finds controls by name
            // in the first document's pane, and again for each document shown later.
            ShowCfgAttribute();

            dockPanel.DockLeftPortion = 200;
            dockPanel.ResumeLayout(true, true);
        }


        #region EventHandler

        /// <summary>
        /// Saves the rendered pane as a PDF built from one image. The DocumentViewer is drawn into
        /// a bitmap of its current size and written as a JPEG to a temporary file, then
        /// SavePdfFromImg builds the PDF at the chosen path from that image. Only what the pane
        /// shows at its current size is captured.
        /// </summary>
        private void BtnImprimir_Click(object sender, EventArgs e)
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Archivo PDF|*.pdf";
            // Cancelling the dialog returns before anything is rendered or written.
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Bitmap bitmap = new Bitmap(document.DocumentViewer.Width, document.DocumentViewer.Height);

            document.DocumentViewer.DrawToBitmap(bitmap, new Rectangle(System.Drawing.Point.Empty, bitmap.Size));

         
            // GetTempFileName creates an empty file with a unique name; the JPEG is written over
            // it, and its path is passed to the PDF step.
            var tempImagePath = Path.GetTempFileName();
            bitmap.Save(tempImagePath, ImageFormat.Jpeg);
            bitmap.Dispose();
            try
            {
                SaveDocument saveDocument = new SaveDocument();
                saveDocument.SavePdfFromImg(saveFileDialog.FileName, tempImagePath);

                MessageBox.Show("Archivo PDF creado correctamente");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                File.Delete(tempImagePath);
                saveFileDialog.Dispose();
            }
        }

        /// <summary>
        /// Reverses BtnXML_Click: hides the active document's XML pane and docks its rendered pane
        /// again.
        /// </summary>
        private void BtnCerrar_Click(object sender, EventArgs e)
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            document.DocumentXmlViewer.Hide();
            document.DocumentViewer.Show(dockPanel);
        }


        /// <summary>
        /// Shows the raw file in the document's XML pane by pointing its browser control at the
        /// full path, then hides the rendered pane. BtnCerrar_Click switches back.
        /// </summary>
        public void BtnXML_Click(object sender, EventArgs e)
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            document.DocumentXmlViewer.wbXmlViewer.Navigate(document.FileFullPath);
            document.DocumentXmlViewer.Show(dockPanel);
            document.DocumentViewer.Hide();
        }


        /// <summary>
        /// Starts a process whose FileName is the document path. UseShellExecute defaults to true
        /// on .NET Framework, so Windows opens the file with the program associated with its
        /// extension.
        /// </summary>
        private void BtnVerXML_Click(object sender, EventArgs e)
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            var proceso = new Process();
            // Mono on Linux opens no document by its type itself; xdg-open does.
            proceso.StartInfo = Environment.OSVersion.Platform == PlatformID.Unix ? new ProcessStartInfo("xdg-open", "\"" + document.FileFullPath + "\"") : new ProcessStartInfo(document.FileFullPath);
            proceso.Start();
        }




        /// <summary>
        /// Adds one item per loaded document to the bottom list. Each item's Text is the file name,
        /// which the selection and new-instance handlers pass back to DocumentManager.GetDocument,
        /// so it must equal FileName. A second call would add duplicate items and another icon.
        /// </summary>
        private void ListDocuments()
        {
            documentos = new DocumentosCargadosTool();

            foreach (DocViewerElement doc in DocumentManager.GetDocuments())
            {
                ListViewItem item = new ListViewItem()
                {
                    Text = doc.FileName,
                    ImageIndex = 0,
                    ToolTipText = doc.FileName

                };
                lvDocumentos.Items.Add(item);
                documentos.listDocumentos.Items.Add((ListViewItem)item.Clone());


            }
            // Every item points at image index 0. The icon is added after the items, and they show
            // it once the image list holds it.
            imgIcon.Images.Add(System.Drawing.Image.FromFile(CatalogDataManager.GetDataPath + "icondocuments.png"));
            documentos.Show(dockPanel);
        }


        /// <summary>
        /// Builds the panes of a schema-driven document. The configuration is loaded from
        /// DocSchemaConfig and fills the field tree. A DocumentViewer then gets one vertical
        /// container per Orden value, filled from the data map registered under the file name.
        /// Finally the panes are stored on the element and written back to DocumentManager.
        /// </summary>
        private void LoadDocument(DocViewerElement element, Metadatos metadatos)
        {
            SchemaConfig schemaConfig = new SchemaConfig();
            ConfigLoader cfgLoader = new ConfigLoader();

            cfgLoader.LoadConfig(element.DocSchemaConfig);

            treeviewDatos = new DatosJsonTool();
            // Hooked before the nodes are built. LoadTreeView sets Checked only on nodes that are
            // not yet in a TreeView, and that raises no check events.
            treeviewDatos.treeView.BeforeCheck += TreeView_BeforeCheck;

            LoadTreeView(cfgLoader.ContentConfig, element);

            documento = new DocumentViewer();
            // Containers that share an Orden value form one group. Groups are added to panel1 from
            // the highest Orden down, one control per group, each built by
            // Contenedor.CreateVContainer from the configuration, the mapped values and grids, the
            // document type, the metadata (which may be null) and the concept list.
            List<IGrouping<int, SchemaVContenedores>> VContainers = cfgLoader.ContentConfig.VContenedor
                                 .GroupBy(o => o.Orden)
                                 .OrderByDescending(p => p.Key)
                                 .ToList();
            // The data map is looked up by file name, so it must be registered under that same
            // name before this form is built.
            DataMapManager dataMap = DataMapManagerList.GetDataMap(element.FileName);

            VContainers.ForEach(c =>
            {
                documento.panel1.Controls.Add(Contenedor.CreateVContainer(c.Key, cfgLoader.ContentConfig,
                    dataMap.MapResult, dataMap.MapGrids,
                    element.TypeSchema.TipoDocumento, metadatos, dataMap.LConceptos));
            });

            // Each schema document keeps its own rendered, XML and tree panes; the shared fields
            // hold only the latest ones.
            element.DocumentViewer = documento;

            DocumentXMLViewer documentXML = new DocumentXMLViewer();
            element.DocumentXmlViewer = documentXML;
            element.TreeViewer = treeviewDatos;



            // Written back so that GetDocument, which every handler uses, returns the element with
            // its panes attached.
            DocumentManager.UpdateDocViewerElement(element);
        }

        /// <summary>
        /// Creates the dedicated form for an accounting report and loads it from the element's
        /// TreeViewData and file path. Unknown types get no form, and the show and hide switches
        /// skip them as well.
        /// </summary>
        private void LoadDocumentWithOutSchema(DocViewerElement element)
        {
            switch (element.TypeSchema.TipoDocumento)
            {
                case "AuxiliarCtas":

                    element.AuxiliarCuenta = new FrmAuxCuenta();
                    element.AuxiliarCuenta.LoadData(element.TreeViewData, element.FileFullPath);
                    break;
                case "RepAuxFol":

                    element.AuxiliarFolio = new FrmAuxFolios();
                    element.AuxiliarFolio.LoadData(element.TreeViewData, element.FileFullPath);
                    break;
                case "Polizas":

                    element.EmisionPoliza = new FrmPoliza();
                    element.EmisionPoliza.LoadData(element.TreeViewData, element.FileFullPath);
                    break;
                case "Balanza":

                    element.BalanzaComp = new BalanzaComprobacion();
                    element.BalanzaComp.LoadData(element.TreeViewData, element.FileFullPath);
                    break;
                case "Catalogo":

                    element.CatalogoCtas = new CatalogoCuentas();
                    element.CatalogoCtas.LoadData(element.TreeViewData, element.FileFullPath);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs before a checkbox changes, so e.Node.Checked still holds the old state and the new
        /// visibility is always !e.Node.Checked. The node's Name, and for repeatable fields its
        /// Tag, leads to the matching control or grid column in the active document's pane. Each change
        /// is recorded with AttributeControlStatus.StatusAttribute so that ShowCfgAttribute can
        /// reapply it.
        /// </summary>
        private void TreeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            AttributeGridControl gridControl = new AttributeGridControl();

            if (!string.IsNullOrEmpty(e.Node.Name))
            {

                // Searches the active document's pane by name; other documents hold controls of
                // the same names.
                var ucDatos = document.DocumentViewer.Controls.Find(e.Node.Name, true);

                if (ucDatos.Count() > 0)
                {
                    // Field nodes map to UCDatos controls, whose MostrarEnPantalla takes the new
                    // state.
                    if (e.Node.Name.Contains("Ctrl"))
                    {
                        UCDatos auxUc = ucDatos[0] as UCDatos;

                        auxUc.MostrarEnPantalla = !e.Node.Checked;

                        // If the field's parent is hidden, every ancestor up to the form is made
                        // visible, whichever way the box is changing.
                        if (!auxUc.Parent.Visible)
                        {
                            for (Control parent = auxUc.Parent; parent != null; parent = parent.Parent)
                                parent.Visible = true;
                        }
                             
                    }
                    // A container node first pushes the new state to each child that still has the
                    // old one. Setting a child's Checked raises this handler for that child, so
                    // every field is toggled and recorded through the same path.
                    if (e.Node.Name.Contains("ContenedorPanel"))
                    {
                        Panel panelVContainer = ucDatos[0] as Panel;
                        foreach (TreeNode item in e.Node.Nodes)
                        {
                            if(e.Node.Checked == item.Checked) 
                            {
                                item.Checked = !e.Node.Checked;
                            }
                        }
                        // The panel and all its siblings in the same parent take the new
                        // visibility, the same way ShowCfgAttribute applies stored container
                        // states.
                        panelVContainer.Visible = !e.Node.Checked;
                      
                        foreach (object item in panelVContainer.Parent.Controls)
                        {
                            (item as Control).Visible = panelVContainer.Visible;
                        }
                      
                      
                    }
             
                    // Recorded under the node name with a grid control whose GridName has not been
                    // set at this point.
                    AttributeControlStatus.StatusAttribute(e.Node.Name, document.TypeSchema, !e.Node.Checked, gridControl);
                }


                // Repeatable fields carry their grid's name (GridControl followed by the parent
                // id) in Tag. Such a field is a column of that grid.
                if (e.Node.Tag != null)
                {
                    if (!string.IsNullOrEmpty(e.Node.Tag.ToString()))
                    {
                        gridControl.GridName = e.Node.Tag.ToString();
                        ucDatos = document.DocumentViewer.Controls.Find(e.Node.Tag.ToString(), true);
                        if (ucDatos.Count() > 0)
                        {
                            DataGridView gridDatos = ucDatos[0] as DataGridView;
                            foreach (DataGridViewColumn column in gridDatos.Columns)
                            {
                                // The column name is the node name with everything except letters,
                                // digits and underscores removed; for example, node "Ctrl_5_Precio
                                // Unitario" matches column "Ctrl_5_PrecioUnitario".
                                if (column.Name == Regex.Replace(e.Node.Name, "[^0-9a-zA-Z_]+", ""))
                                {
                                    column.Visible = !e.Node.Checked;
                                    break;
                                }
                            }

                            // As with fields, a hidden grid or a hidden parent makes the whole
                            // chain of ancestors visible.
                            if (!gridDatos.Visible || !gridDatos.Parent.Visible)
                            {
                                for (Control parent = gridDatos.Parent; parent != null; parent = parent.Parent)
                                    parent.Visible = true;
                            }
                        }
                        // Recorded under the stripped column name together with the grid name,
                        // even when no grid was found.
                        AttributeControlStatus.StatusAttribute(Regex.Replace(e.Node.Name, "[^0-9a-zA-Z_]+", ""), document.TypeSchema, !e.Node.Checked, gridControl);

                    }

                }

                // Grouped sub-container nodes cascade the new state to children still in the old
                // state, which raises this handler for each of them, and record it under the node
                // name here: no control carries that name, so the record above skips them.
                if (e.Node.Name.Contains("ContenedorSubPanelGrid"))
                {
                    foreach (TreeNode item in e.Node.Nodes)
                    {
                        if(e.Node.Checked == item.Checked)
                        {
                            item.Checked = !e.Node.Checked;
                        }
                    }
                    AttributeControlStatus.StatusAttribute(e.Node.Name, document.TypeSchema, !e.Node.Checked, gridControl);
                }

            }


        }

        /// <summary>
        /// Reapplies every stored attribute state. Entries without a grid name are controls: a name
        /// containing "Contenedor" sets the found control and all its siblings visible or hidden,
        /// and a UCDatos control gets MostrarEnPantalla. Entries with a grid name set the
        /// visibility of the column with the entry's name. Names that are not found are skipped.
        /// Applies to the active document's pane, each time a document is shown, and only the
        /// entries recorded for its TipoDocumento, Version and TipoComprobante.
        /// </summary>
        private void ShowCfgAttribute()
        {
            DocViewerElement document = DocumentManager.GetDocument(_currentDoc);
            SchemaType tipo = document?.TypeSchema;
            Control raiz = (Control)document?.DocumentViewer ?? this;
            List<AttributeControl> listAttr = AttributeControlStatus.GetAttributeList().Where(a => tipo != null && a.schemaType.TipoDocumento == tipo.TipoDocumento &&
                                                                                                   a.schemaType.Version == tipo.Version && a.schemaType.TipoComprobante == tipo.TipoComprobante).ToList();
            foreach (var item in listAttr)
            {
                if (string.IsNullOrEmpty(item.GridControl.GridName))
                {

                    var foundControls = raiz.Controls.Find(item.Name, true);
                    if (foundControls.Count() > 0)
                    {
                        if (item.Name.Contains("Contenedor"))
                        {
                            foreach (object ctrl in foundControls[0].Parent.Controls)
                            {
                                (ctrl as Control).Visible = item.Enabled;
                            }
                        }
                        else if (foundControls[0] as UCDatos != null)
                        {
                            UCDatos auxUc = foundControls[0] as UCDatos;
                            
                                auxUc.MostrarEnPantalla = item.Enabled;
                            
                        }

                    }
                }
                else
                {

                    var foundControls = raiz.Controls.Find(item.GridControl.GridName, true);
                    if (foundControls.Count() > 0)
                    {
                        DataGridView gridDatos = foundControls[0] as DataGridView;
                        if (gridDatos != null)
                        {
                            foreach (DataGridViewColumn column in gridDatos.Columns)
                            {
                                if (column.Name == item.Name)
                                {
                                    column.Visible = item.Enabled;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void LoadTreeView(SchemaConfig config, DocViewerElement element)
        {
            List<AttributeControl> listAttr = AttributeControlStatus.GetAttributeList();
                    
            // Tree shape: one "ContenedorPanel_{Orden}" node per titled vertical container. Under
            // it sits either a "ContenedorSubPanelGrid_{Orden}_{ID}" node for each grouping
            // horizontal container, with that container's fields, or the fields directly.
            // TreeView_BeforeCheck finds controls by these names, so they must equal the names of
            // the created controls.
            config.VContenedor.Where(o => !o.Titulo.Contains(_removeLines)).ToList().ForEach(x =>
            {
                bool isValid = false;
                // Containers titled "Título" or with an empty title get no node.
                if (!x.Titulo.Equals("Título") && !string.IsNullOrEmpty(x.Titulo))
                {
                    isValid = true;
                }
                
                if (isValid)
                {
                    // The check state comes from AttributeControlStatus.FindAttribute, given the
                    // node's name, the schema type and the configuration's Visible flag.
                    TreeNode nodoTreeView = new TreeNode()
                    {
                        Name = $"ContenedorPanel_{x.Orden}",
                        Text = $"{x.Titulo}",
                        Checked = AttributeControlStatus.FindAttribute($"ContenedorPanel_{x.Orden}", element.TypeSchema, x.Visible)
                    };

                    // Only horizontal containers whose PadreID equals this container's ID are
                    // visited.
                    config.HContenedor.Where(t => !t.Etiqueta.Contains(_removeLines) && t.PadreID == x.ID).ToList().ForEach(s =>
                    {
                        if (s.PadreID == x.ID)
                        {
                            // A grouping container gets its own sub-node. Its check state is read
                            // under the sub-node's Name, which TreeView_BeforeCheck stores it under.
                            if (s.AgrupaDatos)
                            {
                                TreeNode nodoHTreeView = new TreeNode()
                                {
                                    Name = $"ContenedorSubPanelGrid_{x.Orden}_{s.ID}",
                                    Text = $"{s.Titulo}",
                                    Checked = AttributeControlStatus.FindAttribute($"ContenedorSubPanelGrid_{x.Orden}_{s.ID}", element.TypeSchema, s.Visible)
                                };
                                nodoTreeView.Nodes.Add(nodoHTreeView);
                                // All data entries are scanned, and those whose PadreId equals
                                // this sub-container's ID are kept. isValid is the outer lambda's
                                // variable and is reset for each entry.
                                config.Datos.Where(i => !i.Label.Contains(_removeLines)).ToList().ForEach(d =>
                                {
                                    isValid = false;
                                    if (!d.Label.Equals("Registro vacío") && !string.IsNullOrEmpty(d.Label))
                                    {
                                        isValid = true;

                                    }
                                    if (isValid)
                                    {
                                        if (s.ID == d.PadreId)
                                        {
                                            // The node name drops only the trailing run of
                                            // non-alphanumeric characters (label "Fecha:" under
                                            // parent 7 gives "Ctrl_7_Fecha"), while the Text and
                                            // the lookup key drop every colon.
                                            TreeNode nodoHTreeViewCtrl = new TreeNode()
                                            {
                                                Name = $"Ctrl_{d.PadreId}_{Regex.Replace(d.Label, @"[^0-9a-zA-Z]*$", @"")}",
                                                Text = $"{d.Label.Replace(":", string.Empty)}",
                                                Checked = AttributeControlStatus.FindAttribute($"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}", element.TypeSchema, d.Visible)
                                            };

                                            // The Tag marks a repeatable field as a column of grid
                                            // GridControl{PadreId}, and TreeView_BeforeCheck
                                            // follows it.
                                            if (d.Repetible)
                                            {
                                                nodoHTreeViewCtrl.Tag = $"GridControl{d.PadreId}";
                                            }

                                            nodoHTreeView.Nodes.Add(nodoHTreeViewCtrl);
                                        }
                                    }

                                });
                            }
                            else
                            {
                                config.Datos.Where(i => !i.Label.Contains(_removeLines)).ToList().ForEach(d =>
                                {
                                    isValid = false;
                                    if (!d.Label.Equals("Registro vacío") && !string.IsNullOrEmpty(d.Label))
                                    {
                                        isValid = true;

                                    }

                                    if (isValid)
                                    {

                                        if (s.ID == d.PadreId)
                                        {
                                            var nameControl = string.Empty;

                                            // For grid containers the lookup name is stripped to
                                            // letters, digits and underscores so it matches the
                                            // column names. For example, label "Precio Unitario:"
                                            // under parent 3 gives "Ctrl_3_Precio Unitario" and
                                            // then "Ctrl_3_PrecioUnitario". The node's Name keeps
                                            // the unstripped form either way.
                                            if (!s.Tipo.Contains("grid"))
                                            {
                                                nameControl = $"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}";

                                            }
                                            else
                                            {
                                                nameControl = $"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}";
                                                nameControl = Regex.Replace(nameControl, "[^0-9a-zA-Z_]+", "");
                                            }

                                            TreeNode nodoHTreeViewCtrl = new TreeNode()
                                            {
                                                Name = $"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}",
                                                Text = $"{d.Label.Replace(":", string.Empty)}",
                                                Checked = AttributeControlStatus.FindAttribute(nameControl, element.TypeSchema, d.Visible)
                                            };
                                            // Fields the configuration marks as not visible are
                                            // recorded as disabled while the tree is built, under
                                            // the node name and grid GridControl{PadreId}, so
                                            // ShowCfgAttribute treats them as grid columns.
                                            AttributeGridControl gridControl = new AttributeGridControl() { GridName = $"GridControl{d.PadreId}" };
                                            if (!d.Visible)
                                            {
                                                AttributeControlStatus.StatusAttribute(nodoHTreeViewCtrl.Name, element.TypeSchema, false, gridControl);
                                            }


                                            if (d.Repetible)
                                            {
                                                nodoHTreeViewCtrl.Tag = $"GridControl{d.PadreId}";
                                            }




                                            nodoTreeView.Nodes.Add(nodoHTreeViewCtrl);
                                        }
                                    }
                                });
                            }
                        }
                    });
                   
                    // The container node joins the tree only after all of its children are
                    // attached.
                    treeviewDatos.treeView.Nodes.Add(nodoTreeView);
                }

            });
        }

        /// <summary>
        /// Starts another copy of this program with the selected document's full path as its only
        /// argument, quoted so that spaces do not split it. With MultiSelect off, the last selected
        /// item is the only one.
        /// </summary>
        private void abrirDocumentoEnNuevaInstanciaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection listItems = lvDocumentos.SelectedItems;
            if (listItems.Count > 0)
            {
                DocViewerElement document = DocumentManager.GetDocument(listItems[listItems.Count - 1].Text);
                if (document != null)
                {
                    Process.Start(Application.ExecutablePath, "\"" + document.FileFullPath + "\"");
                }
            }
            else
            {
                MessageBox.Show("Debe seleccionar un archivo", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The list also raises this event on deselection, so nothing happens when no item is
        /// selected. Otherwise the shown document is hidden according to its kind (accounting form,
        /// or rendered and tree panes), the selected one is shown the same way, and _currentDoc
        /// moves to it. For example, moving from schema document "a.xml" to "b.xml" of type Balanza
        /// calls HideDynamicDocument("a.xml"), then ShowContaDocument for b, and sets _currentDoc
        /// to "b.xml".
        /// </summary>
        private void lvDocumentos_SelectedIndexChanged(object sender, EventArgs e)
        {

            ListView.SelectedListViewItemCollection listItems = lvDocumentos.SelectedItems;
            if (listItems.Count > 0)
            {
                DocViewerElement docElement = DocumentManager.GetDocument(_currentDoc);
                if ((docElement.TypeSchema.TipoDocumento == "AuxiliarCtas" ||
          docElement.TypeSchema.TipoDocumento == "RepAuxFol" ||
          docElement.TypeSchema.TipoDocumento == "Polizas" ||
          docElement.TypeSchema.TipoDocumento == "Balanza" ||
          docElement.TypeSchema.TipoDocumento == "Catalogo"))
                {
                    HideContaDocument(docElement);

                    ListViewItem selectedDocument = listItems[0];
                    docElement = DocumentManager.GetDocument(selectedDocument.Text);
                    if ((docElement.TypeSchema.TipoDocumento == "AuxiliarCtas" ||
                        docElement.TypeSchema.TipoDocumento == "RepAuxFol" ||
                        docElement.TypeSchema.TipoDocumento == "Polizas" ||
                        docElement.TypeSchema.TipoDocumento == "Balanza" ||
                        docElement.TypeSchema.TipoDocumento == "Catalogo"))
                    {
                        ShowContaDocument(docElement);
                    }
                    else
                    {
                        ShowDynamicDocument(selectedDocument.Text);
                    }
                }
                else
                {
                    HideDynamicDocument(docElement.FileName);

                    ListViewItem selectedDocument = listItems[0];
                    docElement = DocumentManager.GetDocument(selectedDocument.Text);
                    if ((docElement.TypeSchema.TipoDocumento == "AuxiliarCtas" ||
                          docElement.TypeSchema.TipoDocumento == "RepAuxFol" ||
                          docElement.TypeSchema.TipoDocumento == "Polizas" ||
                          docElement.TypeSchema.TipoDocumento == "Balanza" ||
                          docElement.TypeSchema.TipoDocumento == "Catalogo"))
                    {
                        ShowContaDocument(docElement);
                    }
                    else
                    {
                        ShowDynamicDocument(selectedDocument.Text);
                    }
                }
                // ShowDynamicDocument has already set this value for schema documents; here it is
                // set for both kinds.
                _currentDoc = docElement.FileName;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so a document shown many times keeps exactly
        /// one subscription per button. Removing a handler that was never added does nothing.
        /// </summary>
        private void ShowDynamicDocument(string selectedDocument)
        {
            var doc = DocumentManager.GetDocument(selectedDocument);
            _currentDoc = doc.FileName;
            doc.DocumentViewer.btnXML.Click -= BtnVerXML_Click;
            doc.DocumentXmlViewer.btnCerrar.Click -= BtnCerrar_Click;
            doc.DocumentViewer.btnImprimir.Click -= BtnImprimir_Click;
            doc.DocumentViewer.btnXML.Click += BtnVerXML_Click;
            doc.DocumentXmlViewer.btnCerrar.Click += BtnCerrar_Click;
            doc.DocumentViewer.btnImprimir.Click += BtnImprimir_Click;
            doc.DocumentViewer.Text = doc.FileName;
            doc.DocumentViewer.Show(dockPanel);
            doc.TreeViewer.Show(dockPanel);
            ShowCfgAttribute();
        }

        /// <summary>
        /// Hides the rendered and tree panes of a schema document; they keep their state until it
        /// is shown again.
        /// </summary>
        private void HideDynamicDocument(string oldSelectedDocument)
        {
            var document = DocumentManager.GetDocument(oldSelectedDocument);
            document.DocumentViewer.Hide();
            document.TreeViewer.Hide();
        }

        /// <summary>
        /// Mirror of ShowContaDocument: hides the form kept for the element's accounting type, and
        /// ignores other types.
        /// </summary>
        private void HideContaDocument(DocViewerElement docElement)
        {
            switch (docElement.TypeSchema.TipoDocumento)
            {
                case "AuxiliarCtas":
                    docElement.AuxiliarCuenta.Hide();
                    break;
                case "RepAuxFol":
                    docElement.AuxiliarFolio.Hide();
                    break;
                case "Polizas":
                    docElement.EmisionPoliza.Hide();
                    break;
                case "Balanza":
                    docElement.BalanzaComp.Hide();
                    break;
                case "Catalogo":
                    docElement.CatalogoCtas.Hide();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// The tab text is set to the file name before the form is docked.
        /// </summary>
        private void ShowContaDocument(DocViewerElement docElement)
        {
            switch (docElement.TypeSchema.TipoDocumento)
            {
                case "AuxiliarCtas":
                    docElement.AuxiliarCuenta.Text = docElement.FileName;
                    docElement.AuxiliarCuenta.Show(dockPanel);
                    break;
                case "RepAuxFol":
                    docElement.AuxiliarFolio.Text = docElement.FileName;
                    docElement.AuxiliarFolio.Show(dockPanel);
                    break;
                case "Polizas":
                    docElement.EmisionPoliza.Text = docElement.FileName;
                    docElement.EmisionPoliza.Show(dockPanel);
                    break;
                case "Balanza":
                    docElement.BalanzaComp.Text = docElement.FileName;
                    docElement.BalanzaComp.Show(dockPanel);
                    break;
                case "Catalogo":
                    docElement.CatalogoCtas.Text = docElement.FileName;
                    docElement.CatalogoCtas.Show(dockPanel);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
