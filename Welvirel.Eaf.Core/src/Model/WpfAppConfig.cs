/*
 * Holds three on/off window settings of the WPF application as attributes of a single WpfApp
 * element. ReadXml must be called on the WpfApp start tag: it reads the attributes there and skips
 * the whole element. WriteXml writes them back.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// Window settings of the WPF application.
    /// </summary>
    [Serializable]
    public class WpfAppConfig : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "WpfApp";

        private const string NAME_KEEPONTOP = "KeepOnTop";
        private const string NAME_DETAILVIEWACTIVE = "DetailViewActive";
        private const string NAME_SHORTCUTVISIBLE = "ShortCutVisible";

        #endregion

        #region Properties

        public bool KeepOnTop { get; set; }

        public bool DetailViewActive { get; set; }

        public bool ShortCutVisible { get; set; }

        #endregion

        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // A missing attribute gets the "false" default. Text other than "true", "false", "1"
            // or "0" makes XmlConvert.ToBoolean throw FormatException.
            KeepOnTop = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_KEEPONTOP, "false"));
            DetailViewActive = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_DETAILVIEWACTIVE, "false"));
            ShortCutVisible = XmlConvert.ToBoolean(SerializationHelper.GetXmlAttributeAsString(reader, NAME_SHORTCUTVISIBLE, "false"));

            // Skip also passes over any children, leaving the reader on the next node.
            reader.Skip();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ELEMENTNAME);

            // Written as lowercase "true" or "false", which ReadXml accepts.
            SerializationHelper.WriteAttributeString(writer, NAME_KEEPONTOP, XmlConvert.ToString(KeepOnTop));
            SerializationHelper.WriteAttributeString(writer, NAME_DETAILVIEWACTIVE, XmlConvert.ToString(DetailViewActive));
            SerializationHelper.WriteAttributeString(writer, NAME_SHORTCUTVISIBLE, XmlConvert.ToString(ShortCutVisible));

            writer.WriteEndElement();
        }

        #endregion
    }
}
