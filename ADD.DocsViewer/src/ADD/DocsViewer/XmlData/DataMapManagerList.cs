/*
 * Process-wide registry of DataMapManager objects, one per loaded file, found by an exact,
 * case-sensitive match on FileName.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ADD.DocsViewer.XmlData
{
    public static class DataMapManagerList
    {
        private static List<DataMapManager> _dataMapManager;

        static DataMapManagerList()
        {
            _dataMapManager = new List<DataMapManager>();
        }

        public static void AddDataMap(DataMapManager dataMapManager)
        {
            _dataMapManager.Add(dataMapManager);
        }

        public static void RemoveDataMap(string FileName)
        {
            // First throws InvalidOperationException when no entry has this name. When names
            // repeat, only the earliest entry is removed.
            DataMapManager remove = _dataMapManager.First(p => p.FileName.Equals(FileName));
            _dataMapManager.Remove(remove);
        }

        public static DataMapManager GetDataMap(string FileName)
        {
            // Uses the same lookup, so a miss throws rather than returning null.
            return _dataMapManager.First(p => p.FileName.Equals(FileName));
        }
    }
}
