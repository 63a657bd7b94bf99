/*
 * Packs a ParameterContainer, serialized as XML under a fixed entry name, together with further
 * archive entries into one zip file through ZipHelper, with one password constant shared by
 * reading and writing. Static readers fetch the container or a single named entry directly from a
 * file. An instance keeps the container in ContentXml and the other entries in
 * ContentParameterList; WriteToFile stores these and ReadFromFile fills them.
 */
using Custom.Core.Model.Xml;
using Welvirel.Eaf.Core.Helpers;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Custom.Core.Model.Zip
{
    public class ParameterZip
    {
        private const string ZIP_PASSWORD = "password";
        private const string CONTAINERXML_FILENAME = "ParameterContainer.xml";

        private ParameterContainer m_contentXml;
        private List<ZipHelper.ZipContent> m_contentParameterList;

        #region Constructors
        public ParameterZip()
            : base()
        {
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Yields null if the file does not exist, the container entry is absent, or
        /// deserialization returns false.
        /// </summary>
        public static ParameterContainer ReadParameterContainer(string zipFileName)
        {
            if (File.Exists(zipFileName))
            {
                ZipHelper.ZipContent zipContent = ZipHelper.GetContent(zipFileName, ZIP_PASSWORD, CONTAINERXML_FILENAME);
                if (zipContent != null)
                {
                    ParameterContainer parameterContainer = new ParameterContainer();
                    bool isOk = SerializationHelper.DeserializeFromXmlContent<ParameterContainer>(ref parameterContainer, zipContent.ContentString);
                    if (isOk)
                    {
                        return parameterContainer;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text of the requested entry, or null when the file or the entry is missing.
        /// </summary>
        public static string ReadParameterContent(string zipFileName, string innerFileName)
        {
            if (File.Exists(zipFileName))
            {
                ZipHelper.ZipContent content = ZipHelper.GetContent(zipFileName, ZIP_PASSWORD, innerFileName);
                if (content != null)
                {
                    return content.ContentString;
                }
            }
            return null;
        }
        #endregion

        #region Properties
        public ParameterContainer ContentXml
        {
            get
            {
                return m_contentXml;
            }
            set
            {
                m_contentXml = value;
            }
        }

        /// <summary>
        /// No setter: callers append to the list returned here, which is created the first time it
        /// is read.
        /// </summary>
        public List<ZipHelper.ZipContent> ContentParameterList
        {
            get
            {
                if (m_contentParameterList == null)
                {
                    m_contentParameterList = new List<ZipHelper.ZipContent>();
                }
                return m_contentParameterList;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the container entry first when ContentXml is set, then the parameter entries in
        /// list order; a null ContentXml produces an archive without a container entry.
        /// </summary>
        public bool WriteToFile(string fileName)
        {
            List<ZipHelper.ZipContent> contents = new List<ZipHelper.ZipContent>();

            if (m_contentXml != null)
            {
                contents.Add(new ZipHelper.ZipContent(CONTAINERXML_FILENAME, SerializationHelper.SerializeToXmlContent(m_contentXml)));
            }
            contents.AddRange(this.ContentParameterList);

            return ZipHelper.WriteContent(fileName, contents, ZIP_PASSWORD);
        }

        /// <summary>
        /// Success depends only on the container entry: without one the result is false even if
        /// other entries were read, and if the name repeats, the last copy decides. Remaining
        /// entries are added to the existing list without clearing it, so a second read duplicates
        /// them, and a failed deserialization leaves ContentXml unchanged.
        /// </summary>
        public bool ReadFromFile(string fileName)
        {
            bool isSuccessful = false;
            List<ZipHelper.ZipContent> allContents = ZipHelper.GetAllContents(fileName, ZIP_PASSWORD);
            if (allContents != null)
            {
                ParameterContainer parameterContainer;
                foreach (ZipHelper.ZipContent zipContent in allContents)
                {
                    if (zipContent.Filename == CONTAINERXML_FILENAME)
                    {
                        parameterContainer = new ParameterContainer();
                        isSuccessful = SerializationHelper.DeserializeFromXmlContent<ParameterContainer>(ref parameterContainer, zipContent.ContentString);
                        if (isSuccessful == true)
                        {
                            m_contentXml = parameterContainer;
                        }
                    }
                    else
                    {
                        this.ContentParameterList.Add(zipContent);
                    }
                }
            }
            return isSuccessful;
        }
        #endregion
    }
}
