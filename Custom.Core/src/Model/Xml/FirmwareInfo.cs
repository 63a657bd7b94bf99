/*
 * Describes one firmware image by board type, processor type, version, optional date and file
 * name. It maps these to a FirmwareInfo XML element, with the board type as an attribute and the
 * rest as child elements. String properties never return null, because a null field is replaced by
 * an empty string on first read. The reader accepts child elements in any order and ignores names
 * it does not know, while the writer always emits them in one fixed order.
 */
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    [Serializable]
    public class FirmwareInfo : SerializableModelBase, IXmlSerializable
    {
        public const string ELEMENTNAME = "FirmwareInfo";
        /// <summary>
        /// These are the exact board-type strings that IsControlBoard and IsDisplayBoard compare
        /// against; any other value makes both false.
        /// </summary>
        public const string BOARDTYPE_CONTROL2 = "AEQControl2";
        public const string BOARDTYPE_DISPLAY2 = "AEQDisplay2";
        private const string NAME_BOARDTYPE = "BoardType";
        private const string NAME_PROCESSORTYPE = "ProcessorType";
        private const string NAME_VERSION = "Version";
        private const string NAME_DATE = "Date";
        private const string NAME_FILENAME = "FileName";

        private string m_boardType;
        private string m_processorType;
        private string m_version;
        private DateTime? m_date;
        private bool m_dateSpecified;
        private string m_fileName;

        #region Constructors
        public FirmwareInfo()
            : base()
        {
        }
        #endregion

        #region Properties
        public string BoardType
        {
            get
            {
                if (m_boardType == null)
                {
                    m_boardType = string.Empty;
                }
                return m_boardType;
            }
            set
            {
                m_boardType = value;
            }
        }

        /// <summary>
        /// Uses string ==, which is ordinal and case-sensitive, so a board type that differs only
        /// in letter case yields false.
        /// </summary>
        public bool IsControlBoard
        {
            get
            {
                return this.BoardType == BOARDTYPE_CONTROL2;
            }
        }

        public bool IsDisplayBoard
        {
            get
            {
                return this.BoardType == BOARDTYPE_DISPLAY2;
            }
        }

        public string ProcessorType
        {
            get
            {
                if (m_processorType == null)
                {
                    m_processorType = string.Empty;
                }
                return m_processorType;
            }
            set
            {
                m_processorType = value;
            }
        }

        public string Version
        {
            get
            {
                if (m_version == null)
                {
                    m_version = string.Empty;
                }
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }

        /// <summary>
        /// Returns null until a date is assigned. The m_dateSpecified flag only records that the
        /// getter or setter has run and never changes the value returned.
        /// </summary>
        public DateTime? Date
        {
            get
            {
                if (this.m_dateSpecified == false)
                {
                    m_date = null;
                    this.m_dateSpecified = true;
                }
                return m_date;
            }
            set
            {
                m_date = value;
                this.m_dateSpecified = true;
            }
        }

        public string FileName
        {
            get
            {
                if (m_fileName == null)
                {
                    m_fileName = string.Empty;
                }
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }
        #endregion

        #region Methods
        public override XmlSchema GetSchema()
        {
            // Do not remove this, needed for XML serialization
            return null;
        }

        /// <summary>
        /// Starts on the FirmwareInfo start tag, where the attribute is taken. If the reader is
        /// still on that tag, the loop's default branch meets the element's own name and calls Read
        /// to step into its children. Example: for a FirmwareInfo element with a Version child, the
        /// first pass steps inside, a later pass reads Version, and the loop stops at the closing
        /// FirmwareInfo tag.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            // Without attributes, BoardType keeps its previous value rather than being reset.
            if (reader.HasAttributes)
            {
                this.BoardType = SerializationHelper.GetXmlAttributeAsString(reader, NAME_BOARDTYPE, string.Empty);
            }

            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case NAME_PROCESSORTYPE:
                            // A null from the helper is stored as it is, and the getter later
                            // reports it as an empty string.
                            this.ProcessorType = SerializationHelper.GetXmlValueAsString(reader, null);
                            break;
                        case NAME_VERSION:
                            this.Version = SerializationHelper.GetXmlValueAsString(reader, null);
                            break;
                        case NAME_DATE:
                            this.Date = SerializationHelper.GetXmlValueAsDate(reader, null);
                            break;
                        case NAME_FILENAME:
                            this.FileName = SerializationHelper.GetXmlValueAsString(reader, null);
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

        /// <summary>
        /// Emits the attribute first, then the four child values in fixed order, each through
        /// SerializationHelper.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(FirmwareInfo.ELEMENTNAME);
            SerializationHelper.WriteAttributeString(writer, NAME_BOARDTYPE, this.BoardType);
            SerializationHelper.WriteValueString(writer, NAME_PROCESSORTYPE, this.ProcessorType);
            SerializationHelper.WriteValueString(writer, NAME_VERSION, this.Version);
            SerializationHelper.WriteValueDate(writer, NAME_DATE, this.Date);
            SerializationHelper.WriteValueString(writer, NAME_FILENAME, this.FileName);
            writer.WriteEndElement();
        }
        #endregion
    }
}
