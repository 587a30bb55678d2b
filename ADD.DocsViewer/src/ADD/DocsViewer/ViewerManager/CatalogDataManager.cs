/*
 * Folder of the files that ship with the viewer (Data/ beside the executable): the icons, the
 * schema configurations under Config/ and attributes.cfg.
 */
using System;
using System.IO;

namespace ADD.DocsViewer.ViewerManager
{
    public static class CatalogDataManager
    {
        public static string GetDataPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar; }
        }
    }
}
