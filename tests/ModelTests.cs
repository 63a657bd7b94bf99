/*
 * These tests run MainModel as the registered main model. The per-machine config file is deleted
 * before and after each test, so each test starts with no saved config. They check that Init
 * writes a default config, two firmware dummy files and a log entry. They check that a saved
 * config, even with an unknown element added, is read by a second model, and that a truncated file
 * is replaced by defaults. They also check how Arguments handles help, debug level and unknown
 * options. Dispose clears the static logger config and the registered instance.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Custom.Model.Mimeto;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.Model;
using Xunit;

namespace Mimeto.Tests
{
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// The test host has no entry assembly, so the program's name is given as the program has it.
        /// </summary>
        private class HostedArguments : Arguments
        {
            public HostedArguments(string[] args) : base(args)
            {
                // This runs after the base constructor, so it replaces whatever the base assigned.
                // The help test checks that this name starts the usage line.
                m_entryAssemblyName = "Custom.WpfApp.Mimeto";
            }
        }

        private readonly MainModel m_mainModel;

        public ModelTests()
        {
            m_mainModel = new MainModel();
            MainModelBase.SetInstance(m_mainModel);
            // Removing any saved config makes each test see a first start.
            File.Delete(m_mainModel.MainConfigFilename);
        }

        public void Dispose()
        {
            File.Delete(m_mainModel.MainConfigFilename);
            Logger.LoggerConfig = null;
            MainModelBase.SetInstance(null);
        }

        [Fact]
        public void FirstStartCreatesConfigDummyFilesAndLog()
        {
            m_mainModel.Init();

            string applicationDataPath = m_mainModel.EnvironmentModel.ApplicationDataPath;
            // The file name carries the machine name; on a machine named PC1 it ends in
            // MainConfig.MIMETO.PC1.xml.
            Assert.Equal(Path.Combine(applicationDataPath, "MainConfig.MIMETO." + Environment.MachineName + ".xml"), m_mainModel.MainConfigFilename);
            string config = File.ReadAllText(m_mainModel.MainConfigFilename);
            Assert.Contains(@"<FirmwareUploadPath>C:\Ralrenia\MIMETO\Firmware</FirmwareUploadPath>", config);
            Assert.Contains(@"<ParameterUploadPath>C:\Ralrenia\MIMETO\Parameter</ParameterUploadPath>", config);
            Assert.Contains(@"<ParameterDownloadPath>C:\Ralrenia\MIMETO\Parameter</ParameterDownloadPath>", config);
            Assert.Contains("<Language>de-DE</Language>", config);
            string logPath = Path.Combine(applicationDataPath, "Logs");
            // The log folder is stored in the config, and the log read at the end of this test is
            // taken from that folder.
            Assert.Contains("<LogPath>" + logPath + "</LogPath>", config);
            Assert.Contains("<LogActivities>true</LogActivities>", config);

            string firmwarePath = Path.Combine(m_mainModel.EnvironmentModel.ExecutableDataPath, "Firmware");
            Assert.Equal(Path.Combine(firmwarePath, "Dummy2561.a90"), m_mainModel.FirmwareDummyFile256);
            // The two dummy files differ in their first record, so these prefixes tell them apart.
            Assert.StartsWith(":020000023000CC", File.ReadAllText(m_mainModel.FirmwareDummyFile256));
            Assert.StartsWith(":020000021000EC", File.ReadAllText(Path.Combine(firmwarePath, "Dummy128.a90")));

            string log = string.Concat(Directory.GetFiles(logPath, "*.log").Select(File.ReadAllText));
            // The log line joins the names with '|'.
            Assert.Contains("Init Model for Executable Ralrenia|MIMETO|Custom.Model.Mimeto.MainModel", log);
        }

        [Fact]
        public void SavedConfigIsReadBackByANewModel()
        {
            m_mainModel.MainConfig.FirmwareUploadPath = "/tmp/MimetoFirmware";
            m_mainModel.MainConfig.GeneralConfig.Language = "en-US";
            m_mainModel.SaveMainConfig();
            string saved = File.ReadAllText(m_mainModel.MainConfigFilename);
            // An unknown element with a nested child is put before FirmwareUploadPath. The reader
            // must skip it and still read the elements that follow.
            File.WriteAllText(m_mainModel.MainConfigFilename, saved.Replace("<FirmwareUploadPath>", "<Unknown><Inner>1</Inner></Unknown><FirmwareUploadPath>"));

            MainModel next = new MainModel();
            // MainConfig is read on a worker thread with a 5 second limit. A reader that hangs on
            // the unknown element then fails the test instead of blocking the run.
            Assert.True(Task.Run(() => next.MainConfig).Wait(5000));
            Assert.Equal("/tmp/MimetoFirmware", next.MainConfig.FirmwareUploadPath);
            Assert.Equal("en-US", next.MainConfig.GeneralConfig.Language);
            // Values this test never set come back as defaults, such as ParameterUploadPath and
            // LogErrors.
            Assert.Equal(@"C:\Ralrenia\MIMETO\Parameter", next.MainConfig.ParameterUploadPath);
            Assert.True(next.MainConfig.GeneralConfig.LoggerConfig.LogErrors);
        }

        [Fact]
        public void UnreadableConfigFileIsReplacedByDefaults()
        {
            // The XML is cut off inside an open element, so it cannot be parsed.
            File.WriteAllText(m_mainModel.MainConfigFilename, "<Main><General><Language>en-US");

            Assert.Equal("de-DE", m_mainModel.MainConfig.GeneralConfig.Language);
            // Reading MainConfig after the failure also rewrites the file with the defaults.
            Assert.Contains("<Language>de-DE</Language>", File.ReadAllText(m_mainModel.MainConfigFilename));
        }

        [Fact]
        public void ArgumentsHelpDebugLevelAndUnknown()
        {
            Arguments help = new HostedArguments(new[] { "Custom.WpfApp.Mimeto.exe", "-h" });
            help.Init();
            Assert.True(help.ShowHelp);
            // -h both asks for help and stops the application from starting.
            Assert.True(help.PreventAppStart);
            Assert.Contains("Custom.WpfApp.Mimeto [OPTIONS]", help.GetHelpMessage());
            Assert.Contains("-d, --DebugLevel=DEBUGLEVEL", help.GetHelpMessage());
            Assert.Contains("-h, --Help", help.GetHelpMessage());

            // The "-d=3" form gives the value after an equals sign.
            Arguments debug = new Arguments(new[] { "Custom.WpfApp.Mimeto.exe", "-d=3" });
            debug.Init();
            Assert.Equal(3, debug.DebugLevel);
            Assert.False(debug.PreventAppStart);

            Arguments unknown = new Arguments(new[] { "Custom.WpfApp.Mimeto.exe", "--Unknown" });
            unknown.Init();
            // Single throws unless there is exactly one parse message, and that message must name
            // the unknown option.
            Assert.Contains("--Unknown", unknown.ParseMessageList.Single());
            Assert.True(unknown.PreventAppStart);
        }
    }
}
