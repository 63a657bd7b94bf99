/*
 * Top-level model holding one ParameterContainerInfo and a list of ParameterPackage entries.
 * ReadXml needs the reader on a ParameterContainer start tag, consumes that tag, and passes each
 * child element to the virtual ReadXmlElements. Derived classes can override ReadXmlElements to
 * accept more element names. WriteXml writes the info block first, then every package in
 * collection order.
 */
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Core.Model;

namespace Custom.Core.Model.Xml
{
    public class ParameterContainer : SerializableModelBase, IXmlSerializable
    {
        private const string ELEMENTNAME = "ParameterContainer";

        private ParameterContainerInfo m_parameterContainerInfo;

        private Collection<ParameterPackage> m_parameterPackageColl;

        #region Constructors for ParameterContainer

        public ParameterContainer()
        {
        }

        #endregion


        #region Methods of ParameterContainer

        /// <summary>
        /// Empty virtual hook, so a derived class can override it to fill in default content.
        /// </summary>
        public virtual void InitDefault()
        {
        }

        #endregion


        #region Methods of IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            // ReadStartElement throws an XmlException when the current element is not named
            // ParameterContainer. Callers must therefore position the reader on that element
            // first.
            reader.ReadStartElement(ELEMENTNAME);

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
            writer.WriteStartElement(ELEMENTNAME);

            // The getter creates an empty info object when none is set, so an info element is
            // written even for a container that was never loaded.
            ParameterContainerInfo.WriteXml(writer);

            foreach (var parameterPackage in this.ParameterPackageColl)
            {
                parameterPackage.WriteXml(writer);
            }

            writer.WriteEndElement();
        }

        #endregion


        #region Properties of ParameterContainer

        public ParameterContainerInfo ParameterContainerInfo
        {
            get { return m_parameterContainerInfo ?? (m_parameterContainerInfo = new ParameterContainerInfo()); }
            set { m_parameterContainerInfo = value; }
        }

        public Collection<ParameterPackage> ParameterPackageColl
        {
            get { return m_parameterPackageColl ?? (m_parameterPackageColl = new Collection<ParameterPackage>()); }
            set { m_parameterPackageColl = value; }
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Dispatches on the current element's name. The info element is read into the existing (or
        /// lazily created) info object, and a package element gets a fresh object each time.
        /// </summary>
        protected virtual void ReadXmlElements(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ParameterContainerInfo.ELEMENTNAME:
                    ParameterContainerInfo.ReadXml(reader);
                    break;

                case ParameterPackage.ELEMENTNAME:
                    var parameterPackage = new ParameterPackage();
                    parameterPackage.ReadXml(reader);
                    // Packages are appended, not replaced, so reading into a container that
                    // already has packages adds to ParameterPackageColl instead of starting over.
                    ParameterPackageColl.Add(parameterPackage);
                    break;

                default:
                    reader.Read();
                    break;
            }
        }

        #endregion
    }
}
