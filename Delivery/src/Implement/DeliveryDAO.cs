/*
 * Deletes files from a configured temporary folder once they pass an age limit. The FileGarbage
 * attribute constructor starts a background thread, once per process, that runs Garbage.Init. That
 * loop creates a fresh DeliveryDAO, calls GarbageRelease, then sleeps before the next pass.
 * GarbageRelease logs any exception instead of rethrowing it.
 */
using System;
using System.Linq;
using System.IO;
using SaciReferences.ConfigurationServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using DSLCommon;
using System.ServiceModel;
using System.Net.Mail;
using System.Net.Mime;

using Ionic.Zip;
using System.Threading;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace Delivery.Implement
{
    public class DeliveryDAO
    {
        #region Vars

        /// <summary>
        /// Sleep between sweeps: 59 × 60 × 1000 = 3,540,000 ms.
        /// </summary>
        public static int GARBAGE_COLLECTOR_MAXLIMIT_MINUTES = 59;
        /// <summary>
        /// Files created at least this many minutes ago are deleted.
        /// </summary>
        public static int FILE_COLLECTOR_MAXLIMIT_MINUTES = 59;

        private string _pathTempFolder;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor para la clase DeliveryDAO
        /// </summary>
        public DeliveryDAO()
        {
            // Read on every construction, and Garbage builds a new instance each pass, so a
            // changed setting takes effect on the next sweep.
            _pathTempFolder = (string)new ConfigurationClient().GetValue("Saci", "AppSettings", "temporally");
        }

        #endregion
        /// <summary>
        /// Libera archivos
        /// </summary>
        public void GarbageRelease()
        {
            try
            {
                DirectoryInfo objDirectory = new DirectoryInfo(_pathTempFolder);

                // GetFiles lists only the top level, so subfolders and their contents are left
                // alone.
                FileInfo[] archivos = objDirectory.GetFiles();

                // Example: at 10:00 the limit is 09:01, so a file created at 09:01 or earlier is
                // deleted.
                DateTime dtLimit = DateTime.Now.Subtract(new TimeSpan(0, FILE_COLLECTOR_MAXLIMIT_MINUTES, 0));

                foreach (FileInfo archivo in archivos.Where(w => w.CreationTime <= dtLimit))
                {
                    archivo.Delete();
                }
            }
            catch (Exception ex)
            {
                // One failing Delete ends the whole sweep, and the remaining files wait for the
                // next pass.
                Logger.Write(new LogEntry(ex.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, System.Reflection.MethodBase.GetCurrentMethod().Name));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, AllowMultiple = true)]
    public class FileGarbage : Attribute
    {
        // un solo hilo de limpieza por proceso, aunque el atributo se instancie muchas veces
        private static int started;

        public FileGarbage()
        {
            this.Init();
        }

        internal void Init()
        {
            // Exchange returns the previous value, so only the first caller sees 0 and starts a
            // thread.
            if (Interlocked.Exchange(ref started, 1) == 1)
                return;
            var myThread = new System.Threading.Thread(new ThreadStart(new Garbage().Init));
            // en segundo plano: no impide que el proceso termine
            myThread.IsBackground = true;
            myThread.Start();
        }
    }

    public class Garbage
    {
        public void Init()
        {
            // Never exits, because GarbageRelease catches its own exceptions.
            while (true)
            {
                DeliveryDAO db = new DeliveryDAO();

                db.GarbageRelease();

                System.Threading.Thread.Sleep(DeliveryDAO.GARBAGE_COLLECTOR_MAXLIMIT_MINUTES * 60 * 1000);
            }
        }
    }
}
