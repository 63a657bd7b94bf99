/*
 * Holds four on/off switches for logging severities and a log path, moved to and from a Logger XML
 * element with one child element per value. ReadXml walks the children up to the first end tag and
 * sets only the values whose element it meets, so missing ones keep their current value. WriteXml
 * always writes all five. GeneralConfig.ReadXml hands it the reader when it meets the Logger
 * element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// Which severities the logger writes, and the folder of its files.
    /// </summary>
    [Serializable]
    public class LoggerConfig : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "Logger";

        private const string NAME_LOGERRORS = "LogErrors";
        private const string NAME_LOGWARNINGS = "LogWarnings";
        private const string NAME_LOGACTIVITIES = "LogActivities";
        private const string NAME_LOGDEBUGMESSAGES = "LogDebugMessages";
        private const string NAME_LOGPATH = "LogPath";

        #endregion

        #region Properties

        public bool LogErrors { get; set; }

        public bool LogWarnings { get; set; }

        public bool LogActivities { get; set; }

        public bool LogDebugMessages { get; set; }

        public string LogPath { get; set; }

        #endregion

        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // Each case must advance the reader, or the loop never ends. When called on the Logger
            // start tag, that tag lands in the default branch, whose Read steps to its first
            // child. Unknown elements are stepped into the same way.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case NAME_LOGERRORS:
                            // With "false" passed as the default, the text goes through
                            // XmlConvert.ToBoolean, which accepts "true", "false", "1" or "0" and
                            // throws FormatException on others such as "True". The three cases
                            // below work alike.
                            LogErrors = XmlConvert.ToBoolean(SerializationHelper.GetXmlValueAsString(reader, "false"));
                            break;
                        case NAME_LOGWARNINGS:
                            LogWarnings = XmlConvert.ToBoolean(SerializationHelper.GetXmlValueAsString(reader, "false"));
                            break;
                        case NAME_LOGACTIVITIES:
                            LogActivities = XmlConvert.ToBoolean(SerializationHelper.GetXmlValueAsString(reader, "false"));
                            break;
                        case NAME_LOGDEBUGMESSAGES:
                            LogDebugMessages = XmlConvert.ToBoolean(SerializationHelper.GetXmlValueAsString(reader, "false"));
                            break;
                        case NAME_LOGPATH:
                            // Unlike the switches, the path gets null as its default and is kept
                            // as text.
                            LogPath = SerializationHelper.GetXmlValueAsString(reader, null);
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

            // XmlConvert.ToString gives lowercase "true" or "false", so written files read back
            // without error.
            SerializationHelper.WriteValueString(writer, NAME_LOGERRORS, XmlConvert.ToString(LogErrors));
            SerializationHelper.WriteValueString(writer, NAME_LOGWARNINGS, XmlConvert.ToString(LogWarnings));
            SerializationHelper.WriteValueString(writer, NAME_LOGACTIVITIES, XmlConvert.ToString(LogActivities));
            SerializationHelper.WriteValueString(writer, NAME_LOGDEBUGMESSAGES, XmlConvert.ToString(LogDebugMessages));
            SerializationHelper.WriteValueString(writer, NAME_LOGPATH, LogPath);

            writer.WriteEndElement();
        }

        #endregion
    }
}
