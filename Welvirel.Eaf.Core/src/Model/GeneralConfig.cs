/*
 * Holds the general settings, a language name and a nested LoggerConfig, and moves them to and
 * from a General XML element. ReadXml walks child elements up to the first end tag and passes the
 * Logger element to LoggerConfig.ReadXml on the same reader. WriteXml writes Language, then has
 * LoggerConfig write its own element inside.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// General part of the main config: the language and the logger settings.
    /// </summary>
    [Serializable]
    public class GeneralConfig : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "General";

        private const string NAME_LANGUAGE = "Language";
        private const string DEFAULT_LANGUAGE = "de-DE";

        #endregion

        #region Declaration

        private string m_language;
        private LoggerConfig m_loggerConfig;

        #endregion

        #region Properties

        public string Language
        {
            // Never null: a null field, whether unset or set to null, turns into "de-DE" here. An
            // empty string stays as it is.
            get { return m_language ?? (m_language = DEFAULT_LANGUAGE); }
            set { m_language = value; }
        }

        public LoggerConfig LoggerConfig
        {
            // Created on first use, so ReadXml always has an instance to fill and WriteXml always
            // writes a Logger element.
            get { return m_loggerConfig ?? (m_loggerConfig = new LoggerConfig()); }
            set { m_loggerConfig = value; }
        }

        #endregion

        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // Each branch must move the reader on, or the loop never ends. When called on the
            // General start tag, that tag lands in the default branch, whose Read steps inside it.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case NAME_LANGUAGE:
                            Language = SerializationHelper.GetXmlValueAsString(reader, null);
                            break;
                        case LoggerConfig.ELEMENTNAME:
                            LoggerConfig.ReadXml(reader);
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }

            SerializationHelper.XmlReaderToNextElement(reader);
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ELEMENTNAME);

            SerializationHelper.WriteValueString(writer, NAME_LANGUAGE, Language);
            LoggerConfig.WriteXml(writer);

            writer.WriteEndElement();
        }

        #endregion
    }
}
