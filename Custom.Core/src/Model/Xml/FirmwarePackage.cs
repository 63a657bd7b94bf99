/*
 * Models one firmware package as an indexed, named list of FirmwareInfo entries stored in a
 * FirmwarePackage XML element. ReadXml takes Index and Name from attributes and appends each
 * FirmwareInfo child, and WriteXml writes them back in collection order. ControlFirmware and
 * DisplayFirmware pick the first entry flagged for each board. GetFirmwareList turns a board
 * selection into a list of those picks.
 */
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    public class FirmwarePackage : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "FirmwarePackage";

        private const string NAME_INDEX = "Index";
        private const string NAME_NAME = "Name";

        #endregion


        #region Declaration

        private int? m_index;
        private string m_name;

        /// <summary>
        /// Created on first access through FirmwareColl, and created again if null is assigned, so
        /// the getter never returns null.
        /// </summary>
        private Collection<FirmwareInfo> m_firmwareColl;
        /// <summary>
        /// These two fields cache lookups: once a match is found it is kept, and later changes to
        /// FirmwareColl do not change the result. A null result is looked up again on every access.
        /// </summary>
        private FirmwareInfo m_controlFirmware;
        private FirmwareInfo m_displayFirmware;

        #endregion


        #region Constructors for FirmwarePackage

        public FirmwarePackage()
        {
        }

        #endregion


        #region Methods

        /// <summary>
        /// ControlBoard and DisplayBoard each give one entry, and Both gives two with the control
        /// entry first. Any other value gives an empty list. An entry is null where no FirmwareInfo
        /// with that board flag exists.
        /// </summary>
        public List<FirmwareInfo> GetFirmwareList(BoardSelectionEnum boardSelection)
        {
            List<FirmwareInfo> list = new List<FirmwareInfo>();

            switch (boardSelection)
            {
                case BoardSelectionEnum.ControlBoard:
                    list.Add(ControlFirmware);
                    break;

                case BoardSelectionEnum.DisplayBoard:
                    list.Add(DisplayFirmware);
                    break;

                case BoardSelectionEnum.Both:
                    list.Add(ControlFirmware);
                    list.Add(DisplayFirmware);
                    break;
            }

            return list;
        }
        #endregion


        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // Attributes are read only when the tag has some, with 0 and an empty string passed as
            // defaults. A tag without attributes keeps the current Index and Name.
            if (reader.HasAttributes)
            {
                Index = SerializationHelper.GetXmlAttributeAsInt(reader, NAME_INDEX, 0);
                Name = SerializationHelper.GetXmlAttributeAsString(reader, NAME_NAME, string.Empty);
            }

            // An empty <FirmwarePackage/> has no end tag to stop the loop below. It is therefore
            // stepped over, and the method returns without the final repositioning call.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // The first pass sees this element's own start tag, which falls to the default Read
            // and moves inside. After that, each FirmwareInfo child is read by its own ReadXml,
            // and duplicates are simply appended.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case FirmwareInfo.ELEMENTNAME:
                            var firmwareInfo = new FirmwareInfo();
                            firmwareInfo.ReadXml(reader);
                            FirmwareColl.Add(firmwareInfo);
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

            SerializationHelper.WriteAttributeInt(writer, NAME_INDEX, Index);
            SerializationHelper.WriteAttributeString(writer, NAME_NAME, Name);

            foreach (var firmware in FirmwareColl)
            {
                firmware.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        #endregion


        #region Properties

        public int Index
        {
            // An unset index reads as 0 and is stored, so WriteXml passes 0 rather than nothing
            // for the Index attribute.
            get { return m_index ?? (m_index = 0).Value; }
            set { m_index = value; }
        }

        public string Name
        {
            get { return m_name ?? (m_name = string.Empty); }
            set { m_name = value; }
        }

        public Collection<FirmwareInfo> FirmwareColl
        {
            get { return m_firmwareColl ?? (m_firmwareColl = new Collection<FirmwareInfo>()); }
            set { m_firmwareColl = value; }
        }

        public FirmwareInfo ControlFirmware
        {
            get { return m_controlFirmware ?? (m_controlFirmware = FirmwareColl.Where(b => b.IsControlBoard).FirstOrDefault()); }
        }

        public FirmwareInfo DisplayFirmware
        {
            get { return m_displayFirmware ?? (m_displayFirmware = FirmwareColl.Where(b => b.IsDisplayBoard).FirstOrDefault()); }
        }

        #endregion
    }
}
