/*
 * Plain settings records for one data field: its name, the document schema it belongs to, whether
 * it is shown, and a nested grid name. AttributeControlStatus serializes lists of these to JSON,
 * so the public property names become the keys saved in the settings file.
 */
using ADD.DocsViewer.ViewerManager;

namespace ADD.DocsViewer.XmlData
{
    public class AttributeGridControl
    {
        private string _gridName;

        public AttributeGridControl()
        {
            _gridName = string.Empty;
        }

        public string GridName
        {
            set { _gridName = value; }
            get { return _gridName; }
        }
    }

    public class AttributeControl
    {
        private string _name;
        private SchemaType _schematype;
        private bool _enabled;
        private AttributeGridControl _gridControl;

        /// <summary>
        /// Defaults leave the field hidden and give it a non-null schema and grid object, so nested
        /// properties can be read without null checks.
        /// </summary>
        public AttributeControl()
        {
            _name = string.Empty;
            _schematype = new SchemaType();
            _enabled = false;
            _gridControl = new AttributeGridControl();
        }

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public SchemaType schemaType
        {
            set { _schematype = value; }
            get { return _schematype; }
        }

        public bool Enabled
        {
            set { _enabled = value; }
            get { return _enabled; }
        }

        public AttributeGridControl GridControl
        {
            set { _gridControl = value; }
            get { return _gridControl; }
        }
    }
}
