/*
 * Groups the ParameterInfo entries of one package under an Index and a Name and converts them to
 * and from a ParameterPackage XML element. ReadXml reads the two attributes, then appends every
 * ParameterInfo child it meets. WriteXml emits the attributes and each entry in collection order.
 * ControlParameter and DisplayParameter cache the first entry for each board, and GetParameterList
 * builds a board selection from them.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections.Generic;
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;

namespace Custom.Core.Model.Xml
{
    public class ParameterPackage : SerializableModelBase, IXmlSerializable
    {
        #region Constants

        public const string ELEMENTNAME = "ParameterPackage";

        private const string NAME_INDEX = "Index";
        private const string NAME_NAME = "Name";

        #endregion


        #region Declaration

        private int? m_index;
        private string m_name;

        /// <summary>
        /// The getter creates this list on demand, and again after null is assigned, so
        /// ParameterColl is never null when read.
        /// </summary>
        private Collection<ParameterInfo> m_parameterColl;
        /// <summary>
        /// Each field holds the first matching entry once one is found. Later edits to
        /// ParameterColl are not reflected, while a null result is searched again on the next read.
        /// </summary>
        private ParameterInfo m_controlParameter;
        private ParameterInfo m_displayParameter;

        #endregion


        #region Constructors for ParameterPackage

        public ParameterPackage()
        {
        }

        #endregion


        #region Methods

        /// <summary>
        /// A single-board selection yields one item, and Both yields the control entry followed by
        /// the display entry. Any other value yields an empty list. An item is null when the
        /// package has no ParameterInfo of that board type.
        /// </summary>
        public List<ParameterInfo> GetParameterList(BoardSelectionEnum boardSelection)
        {
            List<ParameterInfo> list = new List<ParameterInfo>();

            switch (boardSelection)
            {
                case BoardSelectionEnum.ControlBoard:
                    list.Add(ControlParameter);
                    break;

                case BoardSelectionEnum.DisplayBoard:
                    list.Add(DisplayParameter);
                    break;

                case BoardSelectionEnum.Both:
                    list.Add(ControlParameter);
                    list.Add(DisplayParameter);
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
            // Index and Name are read only if the tag carries attributes, with 0 and an empty
            // string passed as defaults. Otherwise the current values stay.
            if (reader.HasAttributes)
            {
                Index = SerializationHelper.GetXmlAttributeAsInt(reader, NAME_INDEX, 0);
                Name = SerializationHelper.GetXmlAttributeAsString(reader, NAME_NAME, string.Empty);
            }

            // A self-closing <ParameterPackage/> has no end tag for the loop to stop on. It is
            // skipped with one Read, and the method returns before the final repositioning call.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // The loop first meets this package's own start tag, whose name falls to the default
            // Read and steps inside. Each ParameterInfo child then gets its own object, and
            // duplicates are appended as they come.
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.Name)
                    {
                        case ParameterInfo.ELEMENTNAME:
                            var parameterInfo = new ParameterInfo();
                            parameterInfo.ReadXml(reader);
                            ParameterColl.Add(parameterInfo);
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

            foreach (var parameter in ParameterColl)
            {
                parameter.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        #endregion


        #region Properties

        public int Index
        {
            // Reads as 0 when nothing was set and stores that 0, so WriteXml always hands an
            // integer to the Index attribute writer.
            get { return m_index ?? (m_index = 0).Value; }
            set { m_index = value; }
        }

        public string Name
        {
            get { return m_name ?? (m_name = string.Empty); }
            set { m_name = value; }
        }

        public Collection<ParameterInfo> ParameterColl
        {
            get { return m_parameterColl ?? (m_parameterColl = new Collection<ParameterInfo>()); }
            set { m_parameterColl = value; }
        }

        public ParameterInfo ControlParameter
        {
            get { return m_controlParameter ?? (m_controlParameter = ParameterColl.Where(b => b.IsControlBoard).FirstOrDefault()); }
        }

        public ParameterInfo DisplayParameter
        {
            get { return m_displayParameter ?? (m_displayParameter = ParameterColl.Where(b => b.IsDisplayBoard).FirstOrDefault()); }
        }

        #endregion
    }
}
