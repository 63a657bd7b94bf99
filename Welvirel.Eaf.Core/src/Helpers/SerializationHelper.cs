/*
 * Reads and writes the XML of the model classes. Each object writes and reads its own root element
 * through WriteXml and ReadXml; the helpers here read and write single values and attributes and
 * move the reader on from one element to the next.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Diagnostics;

namespace Welvirel.Eaf.Core.Helpers
{
    public static class SerializationHelper
    {
        #region Reader

        /// <summary>
        /// Steps past the current end element and stops at the next element or end element, so the
        /// loop of the parent element sees its own end.
        /// </summary>
        public static void XmlReaderToNextElement(XmlReader reader)
        {
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.Read();
            }
            while (!reader.EOF && reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.EndElement)
            {
                reader.Read();
            }
        }

        /// <summary>
        /// Reads the content of the current element and moves past it; an empty element gives the
        /// default value.
        /// </summary>
        public static string GetXmlValueAsString(XmlReader reader, string defaultValue)
        {
            string value = reader.ReadElementContentAsString();
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        public static DateTime? GetXmlValueAsDate(XmlReader reader, DateTime? defaultValue)
        {
            string value = GetXmlValueAsString(reader, null);
            if (value == null)
            {
                return defaultValue;
            }
            return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
        }

        /// <summary>
        /// Reads an attribute of the current element without moving the reader.
        /// </summary>
        public static string GetXmlAttributeAsString(XmlReader reader, string name, string defaultValue)
        {
            return reader.GetAttribute(name) ?? defaultValue;
        }

        public static int GetXmlAttributeAsInt(XmlReader reader, string name, int defaultValue)
        {
            string value = reader.GetAttribute(name);
            return value == null ? defaultValue : XmlConvert.ToInt32(value);
        }

        #endregion

        #region Writer

        /// <summary>
        /// Writes an element with the value; a null value writes nothing.
        /// </summary>
        public static void WriteValueString(XmlWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.WriteElementString(name, value);
            }
        }

        public static void WriteValueDate(XmlWriter writer, string name, DateTime? value)
        {
            if (value.HasValue)
            {
                writer.WriteElementString(name, XmlConvert.ToString(value.Value, XmlDateTimeSerializationMode.RoundtripKind));
            }
        }

        public static void WriteAttributeString(XmlWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.WriteAttributeString(name, value);
            }
        }

        public static void WriteAttributeInt(XmlWriter writer, string name, int value)
        {
            writer.WriteAttributeString(name, XmlConvert.ToString(value));
        }

        #endregion

        #region Content and files

        public static string SerializeToXmlContent(IXmlSerializable obj)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
                {
                    obj.WriteXml(writer);
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Reads the object from its XML text; false when the text is no valid XML of the object.
        /// </summary>
        public static bool DeserializeFromXmlContent<T>(ref T obj, string content) where T : IXmlSerializable
        {
            try
            {
                using (StringReader stringReader = new StringReader(content))
                {
                    return ReadObject(obj, stringReader);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("Deserialization failed: {0}", ex.Message);
                return false;
            }
        }

        public static bool SerializeToXmlFile(IXmlSerializable obj, string filename)
        {
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
                using (XmlWriter writer = XmlWriter.Create(filename, settings))
                {
                    obj.WriteXml(writer);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError("Serialization to '{0}' failed: {1}", filename, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the object from an XML file; false for a missing or unreadable file.
        /// </summary>
        public static bool DeserializeFromXmlFile<T>(ref T obj, string filename) where T : IXmlSerializable
        {
            if (!File.Exists(filename))
            {
                return false;
            }
            try
            {
                using (StreamReader streamReader = new StreamReader(filename))
                {
                    return ReadObject(obj, streamReader);
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError("Deserialization of '{0}' failed: {1}", filename, ex.Message);
                return false;
            }
        }

        private static bool ReadObject(IXmlSerializable obj, TextReader textReader)
        {
            XmlReaderSettings settings = new XmlReaderSettings { IgnoreComments = true, IgnoreWhitespace = true };
            using (XmlReader reader = XmlReader.Create(textReader, settings))
            {
                reader.MoveToContent();
                obj.ReadXml(reader);
            }
            return true;
        }

        #endregion
    }
}
