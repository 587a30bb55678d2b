/*
 * Holds the data extracted from one loaded file, identified by FileName. Single values are kept as
 * name/value pairs, lists of DataMapGridValue are grouped under a string key, and a Conceptos
 * object is also kept. DataMapManagerList stores these and finds them by FileName.
 */
using System.Collections.Generic;
using ADD.DocsViewer.XmlData.Factura33;

namespace ADD.DocsViewer.XmlData
{
    public class DataMapManager
    {
        private string _fileName;
        private List<KeyValuePair<string, string>> _mapresult;
        private List<KeyValuePair<string, List<DataMapGridValue>>> _mapGrids;
        private Conceptos _conceptosDocsXML33;
        /// <summary>
        /// Every collection starts empty rather than null, so callers can add to it straight away.
        /// </summary>
        public DataMapManager()
        {
            _fileName = string.Empty;
            _mapresult = new List<KeyValuePair<string, string>>();
            _mapGrids = new List<KeyValuePair<string, List<DataMapGridValue>>>();
            _conceptosDocsXML33 = new Conceptos();
        }

        public string FileName
        {
            set { _fileName = value; }
            get { return _fileName; }

        }
        public List<KeyValuePair<string, string>> MapResult
        {
            set { _mapresult = value; }
            get { return _mapresult; }
        }

        public List<KeyValuePair<string, List<DataMapGridValue>>> MapGrids
        {
            set { _mapGrids = value; }
            get { return _mapGrids; }
        }

        public Conceptos LConceptos
        {
            set { _conceptosDocsXML33 = value; }
            get { return _conceptosDocsXML33; }
        }
    }
}
