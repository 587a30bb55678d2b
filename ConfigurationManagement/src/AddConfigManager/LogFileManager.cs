/*
 * Appends timestamped lines to one log file through a static StreamWriter. The writer opens on the
 * first write and stays open until closeLogFile is called. Later writes reuse it and ignore their
 * path argument.
 */
using System;
using System.IO;

namespace ConfigurationManagement.AddConfigManager {
    public class LogFileManager {
        private static StreamWriter logStreamWriter;

        /// <summary>
        /// Invia il testo passato come parametro al logfile
        /// </summary>
        public static void WriteIntoLogFile(string pathLogFile, String logString) {
            if (logStreamWriter == null) {
                // FileShare.None locks out other openers, and seeking to the end makes writes
                // append.
                FileStream fileStream = new FileStream(pathLogFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                fileStream.Seek(0, SeekOrigin.End);
                logStreamWriter = new StreamWriter(fileStream);
            }
            logStreamWriter.WriteLine(DateTime.Now.ToString() + " " + logString);
            // Flushing writes each line to disk immediately.
            logStreamWriter.Flush();
        }

        public static void closeLogFile() {
            if (logStreamWriter != null) logStreamWriter.Close();
            // Resetting to null makes the next write reopen the file.
            logStreamWriter = null;
        }
    }
}
