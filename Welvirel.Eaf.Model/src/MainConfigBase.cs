/*
 * Holds the main configuration and reads and writes it as XML under a root element named "Main".
 * Its six sections (general, database, report server, IO server, historian server and WPF
 * application) are created empty on first access, so every getter returns a usable object. ReadXml
 * walks the children of the root element and hands each one to ReadXmlElements, which picks the
 * section by element name. WriteXml writes the root element and lets WriteXmlElements write the
 * sections in a fixed order. Derived classes can override both hooks to add sections of their own.
 */
namespace Welvirel.Eaf.Model
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Model;
    using Welvirel.Eaf.Core.Model.IoClient;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// Haupt-Konfiguration Basisklasse
    /// </summary>
    [Serializable()]
    public abstract class MainConfigBase : SerializableModelBase, IXmlSerializable
    {
        /// <summary>Element Name</summary>
        private const string ELEMENTNAME = "Main";

        /// <summary>Allgemeine Konfiguration</summary>
        private GeneralConfig m_generalConfig;

        /// <summary>Datenbank-Konfiguration</summary>
        private DatabaseConfig m_databaseConfig;

        /// <summary>Report-Server-Konfiguration</summary>
        private ReportServerConfig m_reportServerConfig;

        /// <summary>IO-Server-Konfiguration</summary>
        private IoServerConfig m_ioServerConfig;

        /// <summary>Historian-Server-Konfiguration</summary>
        private HistorianServerConfig m_historianServerConfig;

        /// <summary>WPF-Anwendungs-Konfiguration</summary>
        private WpfAppConfig m_wpfAppConfig;

        /// <summary>
        /// Konstructor
        /// </summary>
        public MainConfigBase()
        {            
        }

        /// <summary>
        /// Default que será executado caso no exista o arquivo de configurações
        /// </summary>
        public virtual void InitDefault()
        {
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Liefert das XmlSchema
        /// </summary>
        /// <returns>XmlSchema</returns>
        public override XmlSchema GetSchema()
        {
            // No schema is supplied, which is the usual return for IXmlSerializable.
            return null;
        }

        /// <summary>
        /// Liest vom XmlReader in das Objekt
        /// </summary>
        /// <param name="reader">XmlReader</param>
        public override void ReadXml(XmlReader reader)
        {
            // Consumes the "Main" start tag and throws XmlException if the current element has
            // another name.
            reader.ReadStartElement(ELEMENTNAME);

            // Each section reader must move the reader past its element. A reader that leaves it
            // on the same element would make this loop see that element again forever.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    ReadXmlElements(reader);
                }
                else
                {
                    // Whitespace, comments and other non-element nodes are stepped over one at a
                    // time.
                    reader.Read();
                }
            }
        }

        /// <summary>
        /// Schreibt das Objekt vom XmlWriter aus
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public override void WriteXml(XmlWriter writer)
        {
            // This mirrors ReadXml: the sections written between these tags are what ReadXml
            // expects inside "Main".
            writer.WriteStartElement(ELEMENTNAME);
            WriteXmlElements(writer);
            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// Allgemeine Konfiguration
        /// </summary>
        public GeneralConfig GeneralConfig
        {
            get
            {
                if (m_generalConfig == null)
                {
                    // Creates a default section lazily. Assigning null through the setter makes
                    // the next read create a new empty section.
                    m_generalConfig = new GeneralConfig();
                }
                return m_generalConfig;
            }
            set { m_generalConfig = value; }
        }

        /// <summary>
        /// Datenbank-Konfiguration
        /// </summary>
        public DatabaseConfig DatabaseConfig
        {
            get
            {
                if (m_databaseConfig == null)
                {
                    m_databaseConfig = new DatabaseConfig();
                }
                return m_databaseConfig;
            }
            set { m_databaseConfig = value; }
        }

        /// <summary>
        /// Report-Server-Konfiguration
        /// </summary>
        public ReportServerConfig ReportServerConfig
        {
            get
            {
                if (m_reportServerConfig == null)
                {
                    m_reportServerConfig = new ReportServerConfig();
                }
                return m_reportServerConfig;
            }
            set { m_reportServerConfig = value; }
        }

        /// <summary>
        /// IO-Server-Konfiguration
        /// </summary>
        public IoServerConfig IoServerConfig
        {
            get
            {
                if (m_ioServerConfig == null)
                {
                    m_ioServerConfig = new IoServerConfig();
                }
                return m_ioServerConfig;
            }
            set { m_ioServerConfig = value; }
        }

        /// <summary>
        /// Historian-Server-Konfiguration
        /// </summary>
        public HistorianServerConfig HistorianServerConfig
        {
            get
            {
                if (m_historianServerConfig == null)
                {
                    m_historianServerConfig = new HistorianServerConfig();
                }
                return m_historianServerConfig;
            }
            set { m_historianServerConfig = value; }
        }

        /// <summary>
        /// WPF-Anwendungs-Konfiguration
        /// </summary>
        public WpfAppConfig WpfAppConfig
        {
            get
            {
                if (m_wpfAppConfig == null)
                {
                    m_wpfAppConfig = new WpfAppConfig();
                }
                return m_wpfAppConfig;
            }
            set { m_wpfAppConfig = value; }
        }

        /// <summary>
        /// Lese XML-Elemente
        /// </summary>
        /// <param name="reader">XmlReader</param>
        protected virtual void ReadXmlElements(XmlReader reader)
        {
            // Names are matched exactly and case-sensitively. If a name appears more than once,
            // each occurrence is read into the same section object.
            switch (reader.Name)
            {
                case "General":
                    GeneralConfig.ReadXml(reader);
                    break;
                case "Database":
                    DatabaseConfig.ReadXml(reader);
                    break;
                case "ReportServer":
                    ReportServerConfig.ReadXml(reader);
                    break;
                case "IoServer":
                    IoServerConfig.ReadXml(reader);
                    break;
                case "HistorianServer":
                    HistorianServerConfig.ReadXml(reader);
                    break;
                case "WpfApp":
                    WpfAppConfig.ReadXml(reader);
                    break;
                default:
                    // Unknown elements are skipped whole, including their children, so
                    // configuration files with extra sections still load.
                    reader.Skip();
                    break;
            }
        }

        /// <summary>
        /// Schreibe XML-Elemente
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        protected virtual void WriteXmlElements(XmlWriter writer)
        {
            // The sections are written in this order. The getters create any missing section, so
            // all six are always written.
            GeneralConfig.WriteXml(writer);
            DatabaseConfig.WriteXml(writer);
            ReportServerConfig.WriteXml(writer);
            IoServerConfig.WriteXml(writer);
            HistorianServerConfig.WriteXml(writer);
            WpfAppConfig.WriteXml(writer);
        }
    }
}
