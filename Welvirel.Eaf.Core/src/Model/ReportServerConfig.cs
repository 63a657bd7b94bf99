using System;
using System.Xml;
using System.Xml.Schema;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// The ReportServer part of the main config; it holds no settings here.
    /// </summary>
    [Serializable]
    public class ReportServerConfig : SerializableModelBase
    {
        public const string ELEMENTNAME = "ReportServer";

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            reader.Skip();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(ELEMENTNAME);
            writer.WriteEndElement();
        }
    }
}
