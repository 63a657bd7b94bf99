/*
 * Base for config parts that are one XML element holding a DefaultKey attribute and a list of item
 * elements, each read and written by its own TItem. Subclasses give only the element name, which
 * WriteXml uses. ReadXml reads whatever element the reader is on.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;

namespace Welvirel.Eaf.Core.Model
{
    /// <summary>
    /// A config part that holds a list of items and the key of the default one.
    /// </summary>
    [Serializable]
    public abstract class ItemListConfigBase<TItem> : SerializableModelBase, IXmlSerializable
        where TItem : SerializableModelBase, new()
    {
        private const string NAME_DEFAULTKEY = "DefaultKey";

        private Collection<TItem> m_items;

        protected abstract string ElementName { get; }

        public string DefaultKey { get; set; }

        public Collection<TItem> Items
        {
            get { return m_items ?? (m_items = new Collection<TItem>()); }
            set { m_items = value; }
        }

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            DefaultKey = SerializationHelper.GetXmlAttributeAsString(reader, NAME_DEFAULTKEY, null);
            // A self-closing element has no children, so Read moves past it and Items is left as
            // it was.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            reader.ReadStartElement();
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    // Every child element, whatever its name, becomes a new TItem added after the
                    // items already held. Its ReadXml must move the reader past the element, as
                    // IoServerItemConfig's Skip does. For example, two IoServerItem children give
                    // two items.
                    TItem item = new TItem();
                    item.ReadXml(reader);
                    Items.Add(item);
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
            writer.WriteStartElement(ElementName);

            SerializationHelper.WriteAttributeString(writer, NAME_DEFAULTKEY, DefaultKey);
            foreach (TItem item in Items)
            {
                item.WriteXml(writer);
            }

            writer.WriteEndElement();
        }
    }
}
