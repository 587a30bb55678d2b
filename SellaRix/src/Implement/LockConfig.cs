using System;
using System.IO;
using System.Reflection;

namespace SellaRix.Implement
{
    /// <summary>
    /// Clase encargada para bloquear los archivos de escritura en disco
    /// </summary>
    public class LockConfig
    {
        private static string _path = "";
        private static string _ext = ".lock";

        /// <summary>
        /// Cargar locación y directorio del ejecutor
        /// </summary>
        private static void LoadPath()
        {
            _path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Elimina cualquier archivo con extensión .LOCK en el directorio del ejecutor.
        /// (Debe ser la primera función en llamarse al inicio de la aplicación).
        /// </summary>
        public static void UnlockFiles()
        {
            try
            {
                LoadPath();
                DirectoryInfo dirInfo = new DirectoryInfo(_path);
                foreach (var f in dirInfo.GetFiles("*" + _ext))
                    File.Delete(f.FullName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Indicar que un archivo está bloqueado generando un archivo nuevo con su mimso nombre y extensón LOCK
        /// (falla si otro proceso ya lo generó)
        /// </summary>
        /// <param name="name"></param>
        public static void LockFile(string name)
        {
            try
            {
                LoadPath();
                string path = Path.Combine(_path, name + _ext);
                using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.CreateNew)))
                    writer.Write("locked");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Desbloquear un archivo, eliminando el archivo LOCK que genera lock/unlock de archivos
        /// </summary>
        /// <param name="name"></param>
        public static void UnlockFile(string name)
        {
            try
            {
                LoadPath();
                string path = Path.Combine(_path, name + _ext);
                if (File.Exists(path)) 
                    File.Delete(path);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Verificación de la Existencia de un archivo LOCK en un directorio junto con el nombre de archivo que se desea
        /// validar
        /// </summary>
        /// <param name="name">Nombre de archivo que se desea verificar</param>
        /// <returns>Value que indica que el archivo LOCK estpa presente en el directorio TRUE-Existe | FALSE - No Existe</returns>
        public static bool ExistLockFile(string name)
        {
            bool exist = false;
            try
            {
                LoadPath();
                if (File.Exists(Path.Combine(_path, name + _ext)))
                {
                    exist = true;
                }
            }
            catch
            {
                
            }
            return exist;
        }
    }
}
