/*
 * Acts as the application's main model, a singleton reached through Instance. Init creates the
 * three configured folders and writes two small firmware files under the executable data folder.
 * The factory overrides make the base model build and load this project's EnvironmentModel and
 * MainConfig, and the typed properties read them back by cast. The name, title, description and
 * logo are fixed strings, and the device object is created on first access.
 */
using System;

using System.IO;

using Welvirel.Eaf.Core.Helpers;
using Welvirel.Eaf.Model;

using Custom.Model.Io;

namespace Custom.Model.Mimeto
{
  public class MainModel : CustomMainModelBase
  {
    #region Private fields

    private MctDevice m_mctDevice;

    private string m_fileNameFirmwareDummy128;
    private string m_fileNameFirmwareDummy256;

    #endregion // Private fields


    #region Construction and initialization

    public static MainModel Instance
    {
      get { return GetInstance<MainModel> (); }
    }

    public MainModel ()
    {
    }

    public override void Init ()
    {
      // Base initialisation runs first, and the config read below comes from the base model's
      // MainConfig.
      base.Init ();

      MainConfig mainConfig = MainConfig;
      // CreateDirectory also makes missing parent folders and does nothing for an existing folder,
      // so repeated starts succeed.
      Directory.CreateDirectory (mainConfig.FirmwareUploadPath);
      Directory.CreateDirectory (mainConfig.ParameterUploadPath);
      Directory.CreateDirectory (mainConfig.ParameterDownloadPath);

      CreateFirmwareDummyFiles ();
    }

    private void CreateFirmwareDummyFiles ()
    {
      string firmwarePath = Path.Combine (EnvironmentModel.ExecutableDataPath, "Firmware");
      if (!Directory.Exists (firmwarePath))
        Directory.CreateDirectory (firmwarePath);

      // Each dummy file is written only when it is absent, so an existing file is left unchanged.
      // The path is stored either way.
      m_fileNameFirmwareDummy256 = Path.Combine (firmwarePath, @"Dummy2561.a90");
      if (!File.Exists (m_fileNameFirmwareDummy256)) {
        using (StreamWriter sw = File.CreateText (m_fileNameFirmwareDummy256)) {
          sw.WriteLine (":020000023000CC");    // Dressaddressen 0x30000
          sw.WriteLine (":01DFFF00FF22");      // Längd 1, byte 0xFF, dataaddress 0xFFDF
          sw.WriteLine (":00000001FF");    
          sw.Close ();
        }
      }

      m_fileNameFirmwareDummy128 = Path.Combine (firmwarePath, @"Dummy128.a90");
      if (!File.Exists (m_fileNameFirmwareDummy128)) {
        using (StreamWriter sw = File.CreateText (m_fileNameFirmwareDummy128)) {
          sw.WriteLine (":020000021000EC");    // Dressaddressen 0x10000
          sw.WriteLine (":01DFFF00FF22");      // Längd 1, byte 0xFF, dataaddress 0xFFDF
          sw.WriteLine (":00000001FF");
          sw.Close ();
        }
      }
    }

    #endregion

    #region Public Properties

    public MainConfig MainConfig
    {
      // The as cast yields null if the base holds a config of another type.
      get { return base.MainConfig as MainConfig; }
    }

    public EnvironmentModel EnvironmentModel
    {
      get { return base.EnvironmentModel as EnvironmentModel; }
    }

    // Show a logo image for this application
    public override string ApplicationImageUri
    {
      get { return "pack://application:,,,/Custom.WpfApp.Mimeto;component/Images/Mimeto.png"; }
    }

    // Define names for this application
    public override string ApplicationName
    {
      get { return "MIMETO"; }
    }

    public override string ApplicationDescription
    {
      get { return "Ralrenia Communication Module"; }
    }

    public override string Title
    {
      get { return ApplicationName; }
    }

    public MctDevice MctDevice
    {
      get {
        // The device is created on first access and reused afterwards.
        if (m_mctDevice == null)
          m_mctDevice = new MctDevice ();

        return m_mctDevice;
      }
    }

    public string FirmwareDummyFile128
    {
      // This stays null until Init has run CreateFirmwareDummyFiles.
      get { return m_fileNameFirmwareDummy128; }
    }

    public string FirmwareDummyFile256
    {
      get { return m_fileNameFirmwareDummy256; }
    }
    #endregion

    #region Protected Methods

    #region Config

    protected override EnvironmentModelBase CreateEnvironmentModel ()
    {
      return new EnvironmentModel ();
    }

    protected override MainConfigBase CreateMainConfig ()
    {
      return new MainConfig ();
    }

    protected override MainConfigBase LoadMainConfig (string filename)
    {
      // The file is loaded as this project's MainConfig type, so its ReadXmlElements parses the
      // three path elements.
      return LoadMainConfig<MainConfig> (filename);
    }

    #endregion

    #region Main loop and timers

    protected override void OnSecondChanged (DateTime currentTimeUtc)
    {
      // This only forwards to the base per-second handling.
      base.OnSecondChanged (currentTimeUtc);
    }

    #endregion

    #endregion
  }
}
