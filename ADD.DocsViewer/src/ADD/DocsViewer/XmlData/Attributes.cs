/*
 * Name/value row whose DisplayName attributes set the column headers when it is shown in a
 * data-bound grid.
 */
using System.ComponentModel;

namespace ADD.DocsViewer.XmlData
{
    public class Attributes
    {
        [DisplayName("Name")]
        public string Name { get; set; }
        [DisplayName("Value")]
        public string Value { get; set; }
    }
}
