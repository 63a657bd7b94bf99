using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// Base of the model classes that write and read their own XML element.
    /// </summary>
    [Serializable]
    public abstract class SerializableModelBase : IXmlSerializable
    {
        public abstract XmlSchema GetSchema();

        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);
    }
}
