/*
 * Supplies per-program environment data: the parsed command-line arguments, the entry assembly
 * version and a chain of data directories. Each property is computed on first read and cached, and
 * each directory getter also creates its folder if it is missing. The paths nest: CompanyDataPath
 * sits under the common application data folder, ExecutableDataPath under CompanyDataPath, and
 * ApplicationDataPath under ExecutableDataPath, so reading the deepest one creates all three.
 * Derived classes provide CompanyName and ExecutableName and may override CreateArguments and
 * EquipmentSubPath.
 */
namespace Welvirel.Eaf.Model
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Helpers;
    using Welvirel.Eaf.Core.Model;
    using System;
    using System.IO;

    /// <summary>
    /// Environment model
    /// </summary>
    [Logging]
    public abstract class EnvironmentModelBase : ModelBase
    {
        /// <summary>Arguments-Erstellt?</summary>
        protected bool m_argumentsCreated;

        /// <summary>Arguments</summary>
        protected ArgumentsBase m_arguments;

        /// <summary>Firmen-Datenpfad</summary>
        protected string m_companyDataPath;

        /// <summary>Ausführbarer Datenpfad</summary>
        protected string m_executableDataPath;

        /// <summary>Anwendungsdatenpfad</summary>
        protected string m_applicationDataPath;

        /// <summary>Entry-Assembly-Version</summary>
        protected VersionInfo m_entryAssemblyVersion;

        /// <summary>Firmenname</summary>
        public abstract string CompanyName { get; }

        /// <summary>Name ausführbar</summary>
        public abstract string ExecutableName { get; }

        /// <summary>Application Name</summary>
        public virtual string ApplicationName { get { return ExecutableName; } }

        /// <summary>Argumente der Kommandozeile</summary>
        public ArgumentsBase Arguments 
        {
            get
            {
                // A separate flag is used instead of a null check because CreateArguments returns
                // null by default. The flag stops that null from causing a new create on every
                // read.
                if (!m_argumentsCreated)
                {
                    m_arguments = CreateArguments();
                    if (m_arguments != null)
                    {
                        // Init parses the command line, so the arguments are parsed exactly once,
                        // on first access.
                        m_arguments.Init();
                    }
                    m_argumentsCreated = true;
                }
                return m_arguments;
            }
        }

        /// <summary>Pfad zu Firmendaten</summary>
        public string CompanyDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_companyDataPath))
                {
                    // For example, a CompanyName of "Alpha" gives the common application data
                    // folder combined with "Alpha".
                    m_companyDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName);
                    if (!Directory.Exists(m_companyDataPath))
                    {
                        Directory.CreateDirectory(m_companyDataPath);
                    }
                }
                return m_companyDataPath;
            }
        }

        /// <summary>Pfad zum Deployment-Applikationsdaten-Verzeichnis</summary>
        public string ExecutableDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_executableDataPath))
                {
                    // Reading this property also builds CompanyDataPath first and creates its
                    // folder.
                    m_executableDataPath = Path.Combine(CompanyDataPath, ExecutableName);
                    if (!Directory.Exists(m_executableDataPath))
                    {
                        Directory.CreateDirectory(m_executableDataPath);
                    }
                }
                return m_executableDataPath;
            }
        }

        /// <summary>Pfad zum Daten-Verzeichnis für Anwendungen</summary>
        public string ApplicationDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(m_applicationDataPath))
                {
                    // With the default empty EquipmentSubPath, Path.Combine returns
                    // ExecutableDataPath unchanged, so both paths name the same folder.
                    m_applicationDataPath = Path.Combine(ExecutableDataPath, EquipmentSubPath);
                    if (!Directory.Exists(m_applicationDataPath))
                    {
                        Directory.CreateDirectory(m_applicationDataPath);
                    }
                }
                return m_applicationDataPath;
            }
        }

        /// <summary>Entry-Assembly-Version</summary>
        public VersionInfo EntryAssemblyVersion
        {
            get
            {
                if (m_entryAssemblyVersion == null)
                {
                    m_entryAssemblyVersion = EnvironmentHelper.GetEntryAssemblyVersion();
                }
                return m_entryAssemblyVersion;
            }
        }

        /// <summary>Verhindere dass das Programm startet</summary>
        public bool PreventAppStart
        {
            get 
            {
                var arguments = Arguments;
                // Reading this property forces Arguments to be created and parsed. When there is
                // no arguments object, the program is allowed to start.
                return arguments != null && arguments.PreventAppStart; 
            }
        }

        /// <summary>
        /// Create arguments
        /// </summary>
        /// <returns>Arguments</returns>
        protected virtual ArgumentsBase CreateArguments()
        {
            // Returning null means the command line is not parsed and PreventAppStart stays false.
            return null;
        }

        /// <summary>Equipmentspezifischer Unterordnerpfad</summary>
        protected virtual string EquipmentSubPath { get { return string.Empty; } }
    }
}
