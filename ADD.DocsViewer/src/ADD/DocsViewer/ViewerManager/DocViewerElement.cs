/*
 * One loaded document: its file, its kind, the schema configuration that draws it (empty for the
 * accounting reports, which have their own form) and the panes or form built for it by FrmViewer.
 */
using System.Windows.Forms;
using ADD.DocsViewer.TreeViewData;
using ADD.DocsViewer.Viewer;
using ADD.SchemaDocs.AuxiliarCuentas;
using ADD.SchemaDocs.AuxiliarFolio;
using ADD.SchemaDocs.Balanza;
using ADD.SchemaDocs.CatalogoCuentas;
using ADD.SchemaDocs.EmisionPolizas;

namespace ADD.DocsViewer.ViewerManager
{
    public class DocViewerElement
    {
        public string DocSchemaConfig { get; set; }
        public string FileName { get; set; }
        public string FileFullPath { get; set; }
        public SchemaType TypeSchema { get; set; }
        /// <summary>
        /// The file's XML as a tree (FileToTreeDataMap.LoadXmlFileInTreeView), read by the
        /// accounting report forms.
        /// </summary>
        public TreeView TreeViewData { get; set; }
        public FrmAuxCuenta AuxiliarCuenta { get; set; }
        public FrmAuxFolios AuxiliarFolio { get; set; }
        public FrmPoliza EmisionPoliza { get; set; }
        public BalanzaComprobacion BalanzaComp { get; set; }
        public CatalogoCuentas CatalogoCtas { get; set; }
        public DocumentViewer DocumentViewer { get; set; }
        public DocumentXMLViewer DocumentXmlViewer { get; set; }
        public DatosJsonTool TreeViewer { get; set; }
    }
}
