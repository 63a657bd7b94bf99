/*
 * Holds one container-info record plus a list of firmware packages, and converts them to and from
 * a FirmwareContainer XML element by hand through IXmlSerializable. WriteXml emits the wrapper
 * element, then the info, then each package in list order. ReadXml consumes the wrapper start tag
 * and hands each child element to ReadXmlElements, which routes it by name and skips anything
 * unknown. Both properties create empty instances on first read, so serialization meets no null
 * member unless a caller assigns null.
 */
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Custom.Core.Model.Xml
{
    [Serializable]
    public class FirmwareContainer : SerializableModelBase, IXmlSerializable
    {
        private const string ELEMENTNAME = "FirmwareContainer";

        private FirmwareContainerInfo m_firmwareContainerInfo;
        private Collection<FirmwarePackage> m_firmwarePackageColl;

        #region Constructors
        public FirmwareContainer()
            : base()
        {
        }
        #endregion

        #region Virtual Methods
        public virtual void InitDefault()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Created on first read, so WriteXml always has an info element to write, even when
        /// nothing was read or assigned.
        /// </summary>
        public FirmwareContainerInfo FirmwareContainerInfo
        {
            get
            {
                if (this.m_firmwareContainerInfo == null)
                {
                    this.m_firmwareContainerInfo = new FirmwareContainerInfo();
                }
                return this.m_firmwareContainerInfo;
            }
            set
            {
                this.m_firmwareContainerInfo = value;
            }
        }

        public Collection<FirmwarePackage> FirmwarePackageColl
        {
            get
            {
                if (m_firmwarePackageColl == null)
                {
                    m_firmwarePackageColl = new Collection<FirmwarePackage>();
                }
                return m_firmwarePackageColl;
            }
            set
            {
                m_firmwarePackageColl = value;
            }
        }
        #endregion

        #region IXmlSerializable Members
        public override XmlSchema GetSchema()
        {
            // Do not remove this, needed for XML serialization
            return null;
        }

        /// <summary>
        /// Expects the reader on the FirmwareContainer start tag. Packages are appended to
        /// FirmwarePackageColl without clearing it, so reading into a filled instance keeps the old
        /// packages as well.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(FirmwareContainer.ELEMENTNAME);
            // Each pass either lets ReadXmlElements consume a child element or steps over text,
            // whitespace and comments, and the loop ends at the container's closing tag.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    ReadXmlElements(reader);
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
            writer.WriteStartElement(FirmwareContainer.ELEMENTNAME);

            //container
            this.FirmwareContainerInfo.WriteXml(writer);
            foreach (FirmwarePackage firmwarePkg in this.FirmwarePackageColl)
            {
                firmwarePkg.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Virtual, so a subclass can handle further element names and fall back to this switch for
        /// the rest.
        /// </summary>
        protected virtual void ReadXmlElements(XmlReader reader)
        {
            FirmwarePackage firmwarePkg;

            switch (reader.Name)
            {
                case "FirmwareContainerInfo":
                    this.FirmwareContainerInfo.ReadXml(reader);
                    break;
                case "FirmwarePackage":
                    firmwarePkg = new FirmwarePackage();
                    firmwarePkg.ReadXml(reader);
                    FirmwarePackageColl.Add(firmwarePkg);
                    break;
                // An unknown element only advances the reader one node, so its content is then
                // walked node by node by the outer loop in ReadXml.
                default:
                    reader.Read();
                    break;
            }
        }
        #endregion
    }
}
