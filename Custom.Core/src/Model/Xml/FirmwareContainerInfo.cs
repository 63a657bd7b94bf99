/*
 * Holds a version string and an optional release date and moves them to and from an XML element
 * named FirmwareContainerInfo. ReadXml walks the child nodes, filling the properties through their
 * setters, until it meets an end element. WriteXml emits that wrapper element itself and then one
 * child element per property. Version never reads as null, and an unset ReleaseDate reads as null.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;

namespace Custom.Core.Model.Xml
{
    public class FirmwareContainerInfo : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "FirmwareContainerInfo";

        private const string NAME_VERSION = "Version";
        private const string NAME_RELEASEDATE = "ReleaseDate";

        #endregion


        #region Declaration

        private string m_version;
        private DateTime? m_releaseDate;
        private bool m_releaseDateSpecified;

        #endregion


        #region Constructors for FirmwareContainerInfo

        public FirmwareContainerInfo()
        {
        }

        #endregion


        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // ReadXml is called with the reader on this element's own start tag. That tag matches
            // no case and falls to the default Read, which steps inside, so the loop then runs
            // until the first end tag it reaches.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        switch (reader.Name)
                        {
                            case NAME_VERSION:
                                Version = reader.ReadElementContentAsString();
                                break;
                            case NAME_RELEASEDATE:
                                // Any date element replaces the current value, so a later
                                // ReleaseDate child overrides an earlier one.
                                ReleaseDate = SerializationHelper.GetXmlValueAsDate(reader, null);
                                break;
                            default:
                                reader.Read();
                                break;
                        }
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

             SerializationHelper.WriteValueString(writer, NAME_VERSION, Version);
             SerializationHelper.WriteValueDate(writer, NAME_RELEASEDATE, ReleaseDate);

            writer.WriteEndElement();
        }

        #endregion


        #region Properties of FirmwareContainerInfo

        public string Version
        {
            // A null value is swapped for an empty string on read and stored, so WriteXml never
            // receives null for Version.
            get { return m_version ?? (m_version = string.Empty); }
            set { m_version = value; }
        }

        public DateTime? ReleaseDate
        {
            get
            {
                // The first read of a date that was never set stores null and marks the date
                // specified. ReleaseDate therefore stays null until a setter call, including the
                // one made by ReadXml.
                if (m_releaseDateSpecified == false)
                {
                    m_releaseDate = null;
                    m_releaseDateSpecified = true;
                }
                return m_releaseDate;
            }
            set
            {
                m_releaseDate = value;
                m_releaseDateSpecified = true;
            }
        }

        #endregion
    }
}
