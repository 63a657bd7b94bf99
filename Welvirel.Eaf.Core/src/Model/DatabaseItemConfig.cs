/*
 * One database entry of the config, stored as a single element whose values are all attributes.
 * ReadXml expects the reader to stand on that element, reads the attributes and then skips past
 * the element; WriteXml writes the start and end tags itself. Null strings write no attribute and
 * read back as null, so they survive a round trip.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// One database: its server, name and login.
    /// </summary>
    [Serializable]
    public class DatabaseItemConfig : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "DatabaseItem";

        private const string NAME_KEY = "Key";
        private const string NAME_SERVERNAME = "ServerName";
        private const string NAME_DATABASENAME = "DatabaseName";
        private const string NAME_USEINTEGRATEDSECURITY = "UseIntegratedSecurity";
        private const string NAME_USERNAME = "Username";
        private const string NAME_PASSWORD = "Password";
        private const string NAME_ISACTIVE = "IsActive";

        #endregion

        #region Properties

        public string Key { get; set; }

        public string ServerName { get; set; }

        public string DatabaseName { get; set; }

        public bool UseIntegratedSecurity { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool IsActive { get; set; }

        #endregion

        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must stand on the DatabaseItem element, because GetAttribute reads the
        /// current element only.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            Key = SerializationHelper.GetXmlAttributeAsString(reader, NAME_KEY, null);
            ServerName = SerializationHelper.GetXmlAttributeAsString(reader, NAME_SERVERNAME, null);
            DatabaseName = SerializationHelper.GetXmlAttributeAsString(reader, NAME_DATABASENAME, null);
            // A missing attribute defaults to "false". XmlConvert accepts "true", "false", "1" and
            // "0"; any other text throws, and the deserialize helpers turn that into a false
            // result.
            UseIntegratedSecurity = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_USEINTEGRATEDSECURITY, "false"));
            Username = SerializationHelper.GetXmlAttributeAsString(reader, NAME_USERNAME, null);
            Password = SerializationHelper.GetXmlAttributeAsString(reader, NAME_PASSWORD, null);
            IsActive = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_ISACTIVE, "false"));

            // Skip moves past the whole element, including any children, so the parent's loop
            // continues at the next sibling.
            reader.Skip();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ELEMENTNAME);

            SerializationHelper.WriteAttributeString(writer, NAME_KEY, Key);
            SerializationHelper.WriteAttributeString(writer, NAME_SERVERNAME, ServerName);
            SerializationHelper.WriteAttributeString(writer, NAME_DATABASENAME, DatabaseName);
            // Booleans are always written as "true" or "false", so they are never left out the way
            // null strings are.
            SerializationHelper.WriteAttributeString(writer, NAME_USEINTEGRATEDSECURITY, XmlConvert.ToString(UseIntegratedSecurity));
            SerializationHelper.WriteAttributeString(writer, NAME_USERNAME, Username);
            SerializationHelper.WriteAttributeString(writer, NAME_PASSWORD, Password);
            SerializationHelper.WriteAttributeString(writer, NAME_ISACTIVE, XmlConvert.ToString(IsActive));

            writer.WriteEndElement();
        }

        #endregion
    }
}
