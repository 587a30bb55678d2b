using System.Diagnostics;
using System.Reflection;

namespace SaciServicesCore.Implement
{
    /// <summary>
    /// Console/Class Library/Windows applications provide the attributes AssemblyFileVersionAttribute to indicate that assembly’s "build" version
    /// and the AssemblyVersionAttribute indicates the assembly’s run-time version.
    /// </summary>
    public class AssemblyDAO
    {
        /// <summary>
        /// Get information of the file version, who correspondent with one version of library.
        /// </summary>
        /// <returns>The product version of the executing assembly file.</returns>
        public string GetVersionInfo()
        {
            // Read the version information of the file of the executing assembly.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return info.ProductVersion;
        }
    }
}
