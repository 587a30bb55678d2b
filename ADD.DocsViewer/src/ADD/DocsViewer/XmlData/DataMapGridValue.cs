/*
 * One value of a repeating row of the file (a concept, a tax line): its row number within the
 * grid, its flattened key and its value.
 */
namespace ADD.DocsViewer.XmlData
{
    public class DataMapGridValue
    {
        public int Row { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
