using System.IO;
using System.Reflection;
using Welvirel.Eaf.Core.Model;

namespace Welvirel.Eaf.Core.Helpers
{
    public static class EnvironmentHelper
    {
        /// <summary>
        /// The entry assembly's version, dated by the time its file was built. A host without an
        /// entry assembly (a test runner) gets the version of the assembly that asks.
        /// </summary>
        public static VersionInfo GetEntryAssemblyVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            return new VersionInfo(assembly.GetName().Version, File.GetLastWriteTime(assembly.Location));
        }
    }
}
