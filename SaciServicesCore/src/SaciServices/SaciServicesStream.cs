/*
 * Serves files from the process's current directory through the stream contract. GetStream opens a
 * file only if its path stays inside that directory. UploadStream copies an incoming stream into a
 * new, uniquely named file there. The echo and reversed operations only throw
 * NotSupportedException.
 */
using System;
using System.IO;
using System.ServiceModel;
using NormeFen;

namespace SaciServices
{
    class SaciServicesStream : ISaciServicesStream
    {
        Stream ISaciServicesStream.GetStream(string fileName)
        {
            string baseDirectory = Path.GetFullPath(Environment.CurrentDirectory);
            // GetFullPath collapses ".." segments, and Combine returns fileName unchanged when it
            // is rooted, so the containment check below compares the real target path.
            string path = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
            // The trailing separator stops a sibling such as "C:\app2\x" from passing the prefix
            // test for the base "C:\app".
            string basePrefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? baseDirectory
                : baseDirectory + Path.DirectorySeparatorChar;
            if (!path.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException(String.Format("Access to the path {0} is denied.", fileName));
            }
            try
            {
                // The opened file is returned without being disposed here.
                return System.IO.File.OpenRead(path);
            }
            catch (IOException ex)
            {
                Console.WriteLine(String.Format("An exception was thrown while trying to open file {0}", path));
                Console.WriteLine("Exception is: ");
                Console.WriteLine(ex.ToString());
                throw ex;
            }
        }

        string ISaciServicesStream.UploadStream(Stream stream)
        {
            // A fresh GUID name keeps uploads from overwriting each other, and it is returned so
            // the client can refer to the saved file.
            string fileName = Guid.NewGuid().ToString() + ".temp";
            string filePath = Path.Combine(Environment.CurrentDirectory, fileName);

            try
            {
                Logger.Write("Saving to file " + filePath);
                using (FileStream fl = System.IO.File.Open(filePath, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[4096];
                    int readBytes = 0;
                    // Copies 4096-byte chunks until Read returns 0, writing only the bytes
                    // actually read.
                    while ((readBytes = stream.Read(buffer, 0, 4096)) > 0)
                    {
                        Console.Write(".");
                        fl.Write(buffer, 0, readBytes);
                    }
                }
                stream.Close();
                Logger.Write("File " + filePath + " saved");
                return fileName;
            }
            catch (IOException ex)
            {
                Logger.Write(new LogEntry(ex.Message, "Exception", 1, 1, TraceEventType.Error, "SaciServices", null));
                throw ex;
            }
        }
        Stream ISaciServicesStream.EchoStream(System.IO.Stream stream)
        {
            throw new NotSupportedException();
        }
        Stream ISaciServicesStream.GetReversedStream()
        {
            throw new NotSupportedException();
        }
    }
}
