/*
 * Packs a FirmwareContainer, serialized as XML under a fixed entry name, together with any other
 * archive entries into one zip file through ZipHelper, using one password constant for both
 * reading and writing. The static readers pull the container or one named entry straight from a
 * file without building an instance. An instance instead holds the container in ContentXml and the
 * remaining entries in ContentFirmwareList; WriteToFile writes these out and ReadFromFile fills
 * them.
 */
using Custom.Core.Model.Xml;
using Welvirel.Eaf.Core.Helpers;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Custom.Core.Model.Zip
{
    public class FirmwareZip
    {
        private const string ZIP_PASSWORD = "password";
        private const string CONTAINERXML_FILENAME = "FirmwareContainer.xml";

        private FirmwareContainer m_contentXml;
        private List<ZipHelper.ZipContent> m_contentFirmwareList;

        #region Constructors
        public FirmwareZip()
            : base()
        {
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Returns null when the file is absent, the archive has no container entry, or
        /// deserialization reports failure.
        /// </summary>
        public static FirmwareContainer ReadFirmwareContainer(string zipFileName)
        {
            if (File.Exists(zipFileName))
            {
                ZipHelper.ZipContent zipContent = ZipHelper.GetContent(zipFileName, ZIP_PASSWORD, CONTAINERXML_FILENAME);
                if (zipContent != null)
                {
                    FirmwareContainer firmwareContainer = new FirmwareContainer();
                    bool isOk = SerializationHelper.DeserializeFromXmlContent<FirmwareContainer>(ref firmwareContainer, zipContent.ContentString);
                    if (isOk)
                    {
                        return firmwareContainer;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the named entry's text, or null when the file or the entry is missing.
        /// </summary>
        public static string ReadFirmwareContent(string zipFileName, string innerFileName)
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
        public FirmwareContainer ContentXml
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
        /// Get-only: callers add entries to the returned list, which is created on first access.
        /// </summary>
        public List<ZipHelper.ZipContent> ContentFirmwareList
        {
            get
            {
                if (m_contentFirmwareList == null)
                {
                    m_contentFirmwareList = new List<ZipHelper.ZipContent>();
                }
                return m_contentFirmwareList;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The container entry, when present, is written first, followed by the other entries in
        /// list order; with ContentXml null the archive has no container entry.
        /// </summary>
        public bool WriteToFile(string fileName)
        {
            List<ZipHelper.ZipContent> contents = new List<ZipHelper.ZipContent>();
            if (m_contentXml != null)
            {
                contents.Add(new ZipHelper.ZipContent(CONTAINERXML_FILENAME, SerializationHelper.SerializeToXmlContent(m_contentXml)));
            }
            contents.AddRange(this.ContentFirmwareList);

            return ZipHelper.WriteContent(fileName, contents, ZIP_PASSWORD);
        }

        /// <summary>
        /// The result reflects only the container entry: an archive holding just firmware entries
        /// returns false, and with several entries of that name the last one decides. Other entries
        /// are appended without clearing the list, so reading twice duplicates them, and ContentXml
        /// keeps its old value when deserialization fails.
        /// </summary>
        public bool ReadFromFile(string fileName)
        {
            bool isSuccessful = false;
            List<ZipHelper.ZipContent> allContents = ZipHelper.GetAllContents(fileName, ZIP_PASSWORD);
            if (allContents != null)
            {
                FirmwareContainer firmwareContainer;
                foreach (ZipHelper.ZipContent zipContent in allContents)
                {
                    if (zipContent.Filename == CONTAINERXML_FILENAME)
                    {
                        firmwareContainer = new FirmwareContainer();
                        isSuccessful = SerializationHelper.DeserializeFromXmlContent<FirmwareContainer>(ref firmwareContainer, zipContent.ContentString);
                        if (isSuccessful == true)
                        {
                            m_contentXml = firmwareContainer;
                        }
                    }
                    else
                    {
                        this.ContentFirmwareList.Add(zipContent);
                    }
                }
            }
            return isSuccessful;
        }
        #endregion
    }
}
