/*
 * Describes one parameter file for a board. Board type and parameter set are stored as XML
 * attributes, and processor type, version, date and file name as child elements of a ParameterInfo
 * element. The two factory methods preset the board type to one of the two constants, and
 * IsControlBoard and IsDisplayBoard compare against those same constants, which is how
 * ParameterPackage finds the entry for each board. FileName falls back to a name built from the
 * board type and the parameter set.
 */
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    public class ParameterInfo : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "ParameterInfo";

        /// <summary>
        /// IsControlBoard and IsDisplayBoard match these exactly and case-sensitively, so a
        /// BoardType read from XML must equal one of these strings to be picked for a board.
        /// </summary>
        public const string BOARDTYPE_CONTROL2 = "AEQControl2";
        public const string BOARDTYPE_DISPLAY2 = "AEQDisplay2";

        private const string NAME_BOARDTYPE = "BoardType";
        private const string NAME_PARAMETERSET = "ParameterSet";
        private const string NAME_PROCESSORTYPE = "ProcessorType";
        private const string NAME_VERSION = "Version";
        private const string NAME_DATE = "Date";
        private const string NAME_FILENAME = "FileName";

        #endregion


        #region Declaration

        private string m_boardType;
        private string m_parameterSet;
        private string m_processorType;
        private string m_version;
        private DateTime? m_date;
        private bool m_dateSpecified;
        private string m_fileName;

        #endregion

        /// <summary>
        /// Returns a new entry whose only preset value is the control board type. IsControlBoard is
        /// therefore true, and FileName defaults to that type alone.
        /// </summary>
        public static ParameterInfo CreateControlBoard()
        {
            return new ParameterInfo { BoardType = ParameterInfo.BOARDTYPE_CONTROL2 };
        }
        public static ParameterInfo CreateDisplayBoard()
        {
            return new ParameterInfo { BoardType = ParameterInfo.BOARDTYPE_DISPLAY2 };
        }
        #region Constructors for ParameterInfo

        public ParameterInfo()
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
            // Attributes are taken only when the element has some, with an empty string passed as
            // the default for each. Without attributes, the current BoardType and ParameterSet
            // stay unchanged.
            if (reader.HasAttributes)
            {
                BoardType = SerializationHelper.GetXmlAttributeAsString(reader, NAME_BOARDTYPE, string.Empty);
                ParameterSet = SerializationHelper.GetXmlAttributeAsString(reader, NAME_PARAMETERSET, string.Empty);
            }

            // The reader starts on the ParameterInfo start tag, which hits the default case and
            // steps inside. The loop then stops at the first end tag it reaches.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case NAME_PROCESSORTYPE:
                            ProcessorType = SerializationHelper.GetXmlValueAsString(reader, null);
                            break;
                        case NAME_VERSION:
                            Version = SerializationHelper.GetXmlValueAsString(reader, null);
                            break;
                        case NAME_DATE:
                            Date = SerializationHelper.GetXmlValueAsDate(reader, null);
                            break;
                        case NAME_FILENAME:
                            FileName = SerializationHelper.GetXmlValueAsString(reader, null);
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

            SerializationHelper.WriteAttributeString(writer, NAME_BOARDTYPE, BoardType);
            SerializationHelper.WriteAttributeString(writer, NAME_PARAMETERSET, ParameterSet);

            SerializationHelper.WriteValueString(writer, NAME_PROCESSORTYPE, ProcessorType);
            SerializationHelper.WriteValueString(writer, NAME_VERSION, Version);
            SerializationHelper.WriteValueDate(writer, NAME_DATE, Date);
            // FileName is read through its getter, so a derived name is written out exactly as if
            // it had been set.
            SerializationHelper.WriteValueString(writer, NAME_FILENAME, FileName);

            writer.WriteEndElement();
        }

        #endregion


        #region Properties of ParameterInfo

        public string BoardType
        {
            get { return m_boardType ?? (m_boardType = string.Empty); }
            set { m_boardType = value; }
        }

        public string ParameterSet
        {
            get { return m_parameterSet ?? (m_parameterSet = string.Empty); }
            set { m_parameterSet = value; }
        }

        public bool IsControlBoard
        {
            // Plain string equality against the constant. An unset BoardType reads as empty and so
            // matches neither board.
            get { return BoardType == BOARDTYPE_CONTROL2; }
        }

        public bool IsDisplayBoard
        {
            get { return BoardType == BOARDTYPE_DISPLAY2; }
        }

        public string ProcessorType
        {
            get { return m_processorType ?? (m_processorType = string.Empty); }
            set { m_processorType = value; }
        }

        public string Version
        {
            get { return m_version ?? (m_version = string.Empty); }
            set { m_version = value; }
        }

        public DateTime? Date
        {
            get
            {
                // A date that was never set is fixed at null on first access, and only the setter
                // gives it a value.
                if (m_dateSpecified == false)
                {
                    m_date = null;
                    m_dateSpecified = true;
                }
                return m_date;
            }
            set
            {
                m_date = value;
                m_dateSpecified = true;
            }
        }

        public string FileName
        {
            get
            {
                // The name is built once and cached. BoardType "AEQControl2" with ParameterSet "A"
                // gives "AEQControl2_A", and with an empty set just "AEQControl2". Later changes
                // to BoardType or ParameterSet do not alter a cached name, but assigning null
                // makes the next read rebuild it.
                if (m_fileName == null)
                {
                    m_fileName = this.BoardType;
                    if (!string.IsNullOrEmpty(this.ParameterSet))
                    {
                        m_fileName = m_fileName + "_" + this.ParameterSet;
                    }
                }
                return m_fileName;
            }
            set { m_fileName = value; }
        }

        #endregion
    }
}
