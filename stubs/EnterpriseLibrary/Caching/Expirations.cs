// Stand-in for the Enterprise Library Caching block: only the members this repository calls.
using System;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>
    /// Expires when the file is changed or removed after the item was added.
    /// </summary>
    public class FileDependency : ICacheItemExpiration
    {
        private readonly string fileName;
        private readonly DateTime lastWrite;
        private readonly long length;

        public FileDependency(string fullFileName)
        {
            fileName = Path.GetFullPath(fullFileName);
            lastWrite = File.GetLastWriteTimeUtc(fileName);
            length = File.Exists(fileName) ? new FileInfo(fileName).Length : -1;
        }

        public bool HasExpired()
        {
            return !File.Exists(fileName) || File.GetLastWriteTimeUtc(fileName) != lastWrite || new FileInfo(fileName).Length != length;
        }
    }

    /// <summary>
    /// Expires once the given time from now has passed.
    /// </summary>
    public class AbsoluteTime : ICacheItemExpiration
    {
        private readonly DateTime expires;

        public AbsoluteTime(TimeSpan timeFromNow)
        {
            expires = DateTime.UtcNow + timeFromNow;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= expires;
        }
    }
}
