/*
 * Start of the viewer: each argument is an XML file to show. Every file is read, its data map is
 * registered under its file name and it joins DocumentManager; then FrmViewer shows them all.
 * "Open in a new instance" starts this program again with one path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ADD.DocsViewer.ViewerManager;
using ADD.DocsViewer.XmlData;

namespace ADD.DocsViewer
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AttributeControlStatus.SetFilePath(CatalogDataManager.GetDataPath);
            foreach (string file in args)
            {
                CargarDocumento(file);
            }
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Uso: ADD.DocsViewer.exe archivo.xml [archivo.xml ...]");
                return;
            }
            Application.EnableVisualStyles();
            Application.Run(new FrmViewer());
        }

        /// <summary>
        /// Reads one file: its kind, its data map (registered in DataMapManagerList) and its tree,
        /// and adds it to DocumentManager with the schema configuration of its kind, when one ships
        /// in Data/Config.
        /// </summary>
        public static void CargarDocumento(string file)
        {
            string fullPath = Path.GetFullPath(file);
            string fileName = Path.GetFileName(fullPath);
            SchemaType schema = XmlData.XmlDocument.GetXmlData(fullPath);
            string config = CatalogDataManager.GetDataPath + "Config" + Path.DirectorySeparatorChar + schema.TipoDocumento + ".json";

            FileToTreeDataMap.CleanDataMap();
            FileToTreeDataMap.LoadXmlFileInTreeView(fullPath);
            DataMapManagerList.AddDataMap(new DataMapManager
            {
                FileName = fileName,
                MapResult = new List<KeyValuePair<string, string>>(FileToTreeDataMap.MapResult),
                MapGrids = new List<KeyValuePair<string, List<DataMapGridValue>>>(FileToTreeDataMap.MapGrids),
                LConceptos = FileToTreeDataMap.LConceptos
            });

            DocViewerElement element = new DocViewerElement
            {
                FileName = fileName,
                FileFullPath = fullPath,
                TypeSchema = schema,
                DocSchemaConfig = File.Exists(config) ? config : string.Empty,
                TreeViewData = new TreeView()
            };
            FileToTreeDataMap.LoadXmlFileInTreeView(element.TreeViewData, fullPath);
            DocumentManager.AddDocument(element);
        }
    }
}
