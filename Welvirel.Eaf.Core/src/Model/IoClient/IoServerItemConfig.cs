/*
 * Holds one IO server entry: a key, a connection string and an active flag, all kept as attributes
 * of a single IoServerItem element. ReadXml takes the three attributes from the start tag and then
 * skips the whole element, so it must be called with the reader on that start tag. WriteXml writes
 * the same three attributes back.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model.IoClient
{
    /// <summary>
    /// One IO server: its key, its connection string and whether it is used.
    /// </summary>
    [Serializable]
    public class IoServerItemConfig : SerializableModelBase, IXmlSerializable
    {
        #region Enums

        /// <summary>
        /// The kinds of IO server; each names the assembly of its client provider.
        /// </summary>
        public enum IoServerTypeEnum
        {
            OpcUa
        }

        public enum MonitoringModeEnum
        {
            Disabled,
            Sampling,
            Reporting
        }

        #endregion

        #region Constants

        public const string ELEMENTNAME = "IoServerItem";

        private const string NAME_KEY = "Key";
        private const string NAME_CONNECTIONSTRING = "ConnectionString";
        private const string NAME_ISACTIVE = "IsActive";

        #endregion

        #region Properties

        public string Key { get; set; }

        public string ConnectionString { get; set; }

        public bool IsActive { get; set; }

        #endregion

        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            Key = SerializationHelper.GetXmlAttributeAsString(reader, NAME_KEY, null);
            ConnectionString = SerializationHelper.GetXmlAttributeAsString(reader, NAME_CONNECTIONSTRING, null);
            // With "false" passed as the default, the text goes to XmlConvert.ToBoolean, which
            // accepts only "true", "false", "1" and "0" and throws FormatException on others such
            // as "True".
            IsActive = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_ISACTIVE, "false"));

            // Skip passes the element and any children in one step, leaving the reader on the next
            // node for the caller's loop.
            reader.Skip();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ELEMENTNAME);

            SerializationHelper.WriteAttributeString(writer, NAME_KEY, Key);
            SerializationHelper.WriteAttributeString(writer, NAME_CONNECTIONSTRING, ConnectionString);
            // XmlConvert writes "true" or "false", which ReadXml parses back.
            SerializationHelper.WriteAttributeString(writer, NAME_ISACTIVE, XmlConvert.ToString(IsActive));

            writer.WriteEndElement();
        }

        #endregion
    }
}
