/*
 * Pairs a path string with a value. Both start as empty strings rather than null.
 */
namespace ADD.DocsViewer.XmlData
{
    public class AttributeMap
    {
        private string _path;
        private string _valor;
        public AttributeMap()
        {
            _path = string.Empty;
            _valor = string.Empty;
        }
        public string Path
        {
            set { _path = value; }
            get { return _path; }

        }
        public string Valor
        {
            set { _valor = value; }
            get { return _valor; }

        }
    }
}
