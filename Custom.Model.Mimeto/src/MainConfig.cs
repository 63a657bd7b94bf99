/*
 * Holds the main configuration: the base settings plus three folder paths, one for firmware upload
 * and two for parameter upload and download. InitDefault seeds one database entry and one I/O
 * server entry. The XML overrides map the three paths to named elements and pass any other element
 * to the base reader. Each path getter falls back to a fixed default whenever its field is null.
 */
using System;
using System.Xml;

using Welvirel.Eaf.Core.Helpers;

namespace Custom.Model.Mimeto
{
  [Serializable]
  public class MainConfig: CustomMainConfigBase
  {
    /// <summary>
    /// These names are used for both reading and writing. Renaming one changes the element in saved
    /// files, and files saved with the old name no longer load that value.
    /// </summary>
    private const string NAME_FIRMWARE_UPLOAD_PATH = "FirmwareUploadPath";
    private const string NAME_PARAMETER_UPLOAD_PATH = "ParameterUploadPath";
    private const string NAME_PARAMETER_DOWNLOAD_PATH = "ParameterDownloadPath";

 
    /// <summary>
    /// Both parameter defaults name the same folder, so without configured values upload and
    /// download share one directory.
    /// </summary>
    private const string DEFAULT_FIRMWARE_UPLOAD_PATH = @"C:\Ralrenia\MIMETO\Firmware";
    private const string DEFAULT_PARAMETER_UPLOAD_PATH = @"C:\Ralrenia\MIMETO\Parameter";
    private const string DEFAULT_PARAMETER_DOWNLOAD_PATH = @"C:\Ralrenia\MIMETO\Parameter";

    private string m_firmwareUploadPath;
    private string m_parameterUploadPath;
    private string m_parameterDownloadPath;

    #region Methods

    public override void InitDefault (){
      base.InitDefault ();

      // DefaultKey names the Key of the item added next, so the default points at an entry that
      // exists in the list.
      DatabaseConfig.DefaultKey = "PcsData";
      DatabaseConfig.Items.Add (new Welvirel.Eaf.Core.Model.DatabaseItemConfig {
        Key = "PcsData",
        ServerName = "dbserver.example",
        DatabaseName = "PlsData",
        UseIntegratedSecurity = false,
        Username = "<DB_USERNAME>",
        Password = "<DB_PASSWORD>",
        IsActive = true
      });
      IoServerConfig.DefaultKey = "Local";
      IoServerConfig.Items.Add (new Welvirel.Eaf.Core.Model.IoClient.IoServerItemConfig {
        Key = "Local",
        ConnectionString = "opc.tcp://localhost:49320",
        IsActive = true
      });
    }

      #endregion


      #region Public properties

    public string FirmwareUploadPath
    {
      get {
        // The getter is a lazy fallback. A field that was never set, or was set to null by
        // ReadXmlElements, is replaced with the default on first read and stored.
        if (m_firmwareUploadPath == null) {
          m_firmwareUploadPath = DEFAULT_FIRMWARE_UPLOAD_PATH;
        }

        return m_firmwareUploadPath;
      }

      set {
        m_firmwareUploadPath = value;
      }
    }

    public string ParameterUploadPath
    {
      get {
        if (m_parameterUploadPath == null) {
          m_parameterUploadPath = DEFAULT_PARAMETER_UPLOAD_PATH;
        }

        return m_parameterUploadPath;
      }

      set {
        m_parameterUploadPath = value;
      }
    }

    public string ParameterDownloadPath
    {
      get {
        if (m_parameterDownloadPath == null) {
          m_parameterDownloadPath = DEFAULT_PARAMETER_DOWNLOAD_PATH;
        }

        return m_parameterDownloadPath;
      }

      set {
        m_parameterDownloadPath = value;
      }
    }

    #endregion // Public properties


    #region Protected Methods

    protected override void ReadXmlElements (XmlReader reader)
    {
      // The switch dispatches on the current element name. Unmatched names go to the base reader,
      // so inherited settings still load.
      switch (reader.Name) {
        case NAME_FIRMWARE_UPLOAD_PATH:
          FirmwareUploadPath = SerializationHelper.GetXmlValueAsString (reader, null);
          break;

        case NAME_PARAMETER_UPLOAD_PATH:
          ParameterUploadPath = SerializationHelper.GetXmlValueAsString (reader, null);
          break;

        case NAME_PARAMETER_DOWNLOAD_PATH:
          ParameterDownloadPath = SerializationHelper.GetXmlValueAsString (reader, null);
          break;

        default:
          base.ReadXmlElements (reader);
          break;
      }
    }

    protected override void WriteXmlElements (System.Xml.XmlWriter writer)
    {
      // The three values are written through the getters, so a null field is saved as its default
      // path.
      GeneralConfig.WriteXml (writer);
      WpfAppConfig.WriteXml (writer);

      SerializationHelper.WriteValueString (writer, NAME_FIRMWARE_UPLOAD_PATH, FirmwareUploadPath);
      SerializationHelper.WriteValueString (writer, NAME_PARAMETER_UPLOAD_PATH, ParameterUploadPath);
      SerializationHelper.WriteValueString (writer, NAME_PARAMETER_DOWNLOAD_PATH, ParameterDownloadPath);
    }

      #endregion
  }
}
