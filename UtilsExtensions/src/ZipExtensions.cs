using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;

namespace UtilsExtensions
{
    public static class ZipExtensions
    {
        /// <summary>
        /// Metodo que nos permite extraer un arhivo especifico de un zip se debe expecificar todos los atributos
        /// </summary>
        /// <param name="zipFilePath">Path donde se encuentra su archivo zip</param>
        /// <param name="targetPath">Path Destino donde se va extraer los archivos que coinsiden con el filtro</param>
        /// <param name="subdirectory">Filtro de sub-archivo</param>
        /// <param name="fileName">Expecificaion del archivo</param>
        /// <param name="password">Password</param>
        /// <param name="overwriteExistingFiles"></param>
        public static void ExtractFileFromZip(string zipFilePath, string targetPath, string subdirectory, string fileName, string password, bool overwriteExistingFiles)
        {
            using (var file = ZipFile.Read(zipFilePath))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    file.Password = password;
                }
                foreach (ZipEntry entry in file.SelectEntries(fileName, subdirectory))
                {
                    EnsureEntryInsideTarget(targetPath, entry);
                }
                file.ExtractSelectedEntries(fileName, subdirectory, targetPath, overwriteExistingFiles ? ExtractExistingFileAction.OverwriteSilently
                                        : ExtractExistingFileAction.DoNotOverwrite);
            }
        }

        /// <summary>
        /// Extraer Varios archivos expecifivos de un mismo zip
        /// </summary>
        /// <param name="zipFilePath">Path donde se encuentra su archivo zip</param>
        /// <param name="targetPath">Path Destino donde se va extraer los archivos que coinsiden con el filtro</param>
        /// <param name="subdirectory">Filtro de sub-archivo</param>
        /// <param name="fileList">Lista archivos a extraer del zip</param>
        /// <param name="password">Password</param>
        /// <param name="overwriteExistingFiles"></param>
        public static void ExtractFilesFromZip(string zipFilePath, string targetPath, string subdirectory, List<string> fileList, string password, bool overwriteExistingFiles)
        {

            using (var file = ZipFile.Read(zipFilePath))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    file.Password = password;
                }
                if (fileList != null && fileList.Count > 0)
                {
                    foreach (string item in fileList)
                    {
                        foreach (ZipEntry entry in file.SelectEntries(item, subdirectory))
                        {
                            EnsureEntryInsideTarget(targetPath, entry);
                        }
                        file.ExtractSelectedEntries(item, subdirectory, targetPath, overwriteExistingFiles ? ExtractExistingFileAction.OverwriteSilently
                                                   : ExtractExistingFileAction.DoNotOverwrite);
                    }
                }
            }
        }

        /// <summary>
        /// Extrae todos los arhivos de una ruta path
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="targetPath"></param>
        /// <param name="password"></param>
        /// <param name="overwriteExistingFiles"></param>
        public static void ExtractAllFilesFromZip(string zipFilePath, string targetPath, string password, bool overwriteExistingFiles)
        {

            using (var file = ZipFile.Read(zipFilePath))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    file.Password = password;
                }
                foreach (ZipEntry item in file)
                {
                    EnsureEntryInsideTarget(targetPath, item);
                    item.Extract(targetPath, overwriteExistingFiles ? ExtractExistingFileAction.OverwriteSilently
                                                  : ExtractExistingFileAction.DoNotOverwrite);
                }

            }
        }

        private static void EnsureEntryInsideTarget(string targetPath, ZipEntry entry)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(targetPath) ? "." : targetPath);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                basePath += Path.DirectorySeparatorChar;
            string entryPath = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
            if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry '" + entry.FileName + "' is outside the target directory.");
        }
    }
}
