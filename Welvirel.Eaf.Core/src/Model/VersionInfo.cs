using System;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// Version of an assembly and the date it was built.
    /// </summary>
    public class VersionInfo
    {
        public VersionInfo(Version version, DateTime versionDate)
        {
            Version = version;
            VersionDate = versionDate;
        }

        public Version Version { get; private set; }

        public DateTime VersionDate { get; private set; }
    }
}
