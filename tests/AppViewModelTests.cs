/*
 * Exercises the firmware-upload, parameter-upload and flyout view models against one MainModel
 * that each test installs as the shared instance. xUnit builds a new class instance for every
 * test, so the constructor and Dispose wrap each test: a fresh temporary folder, the main config
 * file deleted before and after, the UI culture restored and the shared instance cleared. The
 * upload tests load zip containers written by ContainerTests' helpers, add ports to the model's
 * device and follow the chain from file to package to board to an enabled upload. The settings
 * test resolves the localizer through a Unity-backed service locator.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Custom.Core.Model.Xml;
using Custom.Model.Io;
using Custom.Model.Mimeto;
using Custom.WpfApp.Mimeto.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Welvirel.Eaf.Core.Infrastructure.Constants;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;
using Welvirel.Eaf.Core.Infrastructure.Services;
using Welvirel.Eaf.Model;
using Xunit;

namespace Mimeto.Tests
{
    public class AppViewModelTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name gives each test its own folder, so the files one test writes never
        /// meet another's.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "MimetoTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction and put back in Dispose, because the language test switches the
        /// thread's UI culture to en-US.
        /// </summary>
        private readonly CultureInfo m_uiCulture = Thread.CurrentThread.CurrentUICulture;
        private readonly MainModel m_mainModel = new MainModel();

        public AppViewModelTests()
        {
            Directory.CreateDirectory(m_folder);
            // The tests change m_mainModel directly, for example its ports, and expect the view
            // models to see it, so this instance must be the shared one before any view model is
            // built.
            MainModelBase.SetInstance(m_mainModel);
            // Removes a config file left by an earlier run, so a saved language cannot leak into
            // this test; File.Delete does not throw when the file is absent.
            File.Delete(m_mainModel.MainConfigFilename);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = m_uiCulture;
            File.Delete(m_mainModel.MainConfigFilename);
            // Cleared so that tests in other classes do not pick up this test's model.
            MainModelBase.SetInstance(null);
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void FirmwareSelectionChainEnablesAndClearsTheUpload()
        {
            FirmwareUploadViewModel viewModel = new FirmwareUploadViewModel();
            viewModel.FileNameFirmwareContainer = ContainerTests.WriteFirmwareContainer(m_folder);
            // The container helper writes two packages, so the collection holds them in index
            // order.
            Assert.Equal(new[] { "Package1", "Package2" }, viewModel.FirmwarePackageColl.Select(p => p.Name));
            // The control board's port is added only now, and the board stays disabled while no
            // package is selected.
            m_mainModel.MctDevice.Ports.Add(MctDevice.CONTROLBOARD, new MctPort("COM9"));
            Assert.False(viewModel.ControlBoardEnabled);

            viewModel.FirmwarePackageSelected = viewModel.FirmwarePackageColl[0];
            // Choosing a package enables the control board; with no display board port, the option
            // for both boards stays off.
            Assert.True(viewModel.ControlBoardEnabled);
            Assert.False(viewModel.BothBoardEnabled);
            Assert.False(viewModel.FirmwareUploadEnabled);
            viewModel.BoardSelection = BoardSelectionEnum.ControlBoard;
            // The upload needs both a package and a board; only the second of these steps enables
            // it.
            Assert.True(viewModel.FirmwareUploadEnabled);

            string noContainer = Path.Combine(m_folder, "NoContainer.zip");
            // A file that is not a zip archive loads no container, and the test expects the
            // selection, the board choice and the package list to reset with it.
            File.WriteAllText(noContainer, "no zip");
            viewModel.FileNameFirmwareContainer = noContainer;
            Assert.Null(viewModel.FirmwarePackageSelected);
            Assert.Equal(BoardSelectionEnum.None, viewModel.BoardSelection);
            Assert.False(viewModel.FirmwareUploadEnabled);
            Assert.Empty(viewModel.FirmwarePackageColl);
        }

        [Fact]
        public void FirmwareUploadWithoutBoardsReportsTheControlBoardFailed()
        {
            FirmwareUploadViewModel viewModel = new FirmwareUploadViewModel();
            viewModel.FileNameFirmwareContainer = ContainerTests.WriteFirmwareContainer(m_folder);
            viewModel.FirmwarePackageSelected = viewModel.FirmwarePackageColl[0];
            viewModel.BoardSelection = BoardSelectionEnum.ControlBoard;

            // The async command is waited on synchronously. No port was added in this test, so the
            // expected message reports the control board as failed, while the display board, which
            // was not selected, counts as completed.
            viewModel.UploadFirmwareCommand.ExecuteAsync(null).Wait();

            Assert.Equal("Firmware Upload ControlBoard FAILDED and Displayboard COMPLETED", viewModel.ProgressMessage);
            // The busy flag is expected to drop again once the command has finished, even after a
            // failure.
            Assert.False(viewModel.ActionActive);
        }

        [Fact]
        public void ParameterSelectionChainEnablesAndClearsTheUpload()
        {
            ParameterUploadViewModel viewModel = new ParameterUploadViewModel();
            viewModel.FileNameParameterContainer = ContainerTests.WriteParameterContainer(m_folder);
            Assert.Equal("Machine_All", viewModel.ParameterPackageColl.Single().Name);
            // Only the display board's port exists here, the mirror image of the firmware test.
            m_mainModel.MctDevice.Ports.Add(MctDevice.DISPLAYBOARD, new MctPort("COM9"));
            Assert.False(viewModel.DisplayBoardEnabled);

            viewModel.ParameterPackageSelected = viewModel.ParameterPackageColl[0];
            Assert.True(viewModel.DisplayBoardEnabled);
            // With only the display port present, choosing both boards still enables the parameter
            // upload.
            viewModel.BoardSelection = BoardSelectionEnum.Both;
            Assert.True(viewModel.ParameterUploadEnabled);

            // A path that does not exist clears the chain in the same way as the non-zip file in
            // the firmware test.
            viewModel.FileNameParameterContainer = Path.Combine(m_folder, "Missing.zip");
            Assert.Null(viewModel.ParameterPackageSelected);
            Assert.False(viewModel.ParameterUploadEnabled);
            Assert.Empty(viewModel.ParameterPackageColl);
        }

        [Fact]
        public void InfosFlyoutShowsVersionAndDate()
        {
            ShellInfosFlyoutViewModel viewModel = new ShellInfosFlyoutViewModel();

            Assert.Equal(m_mainModel.EnvironmentModel.EntryAssemblyVersion.Version.ToString(), viewModel.Version);
            DateTime versionDate = m_mainModel.EnvironmentModel.EntryAssemblyVersion.VersionDate;
            // The view model shows the date only to the minute, so seconds are cut before
            // comparing; a version date of 14:05:37 is expected to show as "14:05".
            DateTime toTheMinute = new DateTime(versionDate.Year, versionDate.Month, versionDate.Day, versionDate.Hour, versionDate.Minute, 0);
            Assert.Equal(toTheMinute, DateTime.ParseExact(viewModel.VersionDate, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void SettingsFlyoutChangesAndSavesTheLanguage()
        {
            UnityContainer container = new UnityContainer();
            // The localizer is registered under its service name with de-DE as the starting
            // language, as a container-owned singleton, so the view model and the test reach the
            // same instance.
            container.RegisterInstance(typeof(ILocalizerService), ServiceNames.LocalizerService, new LocalizerService("de-DE"), new ContainerControlledLifetimeManager());
            // The locator provider is process-wide state; the assembly-wide switch that turns off
            // parallel tests keeps another test from replacing it meanwhile.
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
            ShellSettingsFlyoutViewModel viewModel = new ShellSettingsFlyoutViewModel();
            int changes = 0;
            // Counts every PropertyChanged the view model raises, whatever the property.
            viewModel.PropertyChanged += (sender, e) => changes++;

            viewModel.SelectedLanguage = viewModel.SupportedLanguages.Single(l => l.Name == "en-US");
            Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Contains("<Language>en-US</Language>", File.ReadAllText(m_mainModel.MainConfigFilename));
            // Changing the language is expected to raise exactly one notification and to write the
            // choice into the main config file.
            Assert.Equal(1, changes);

            viewModel.SelectedLanguage = viewModel.SupportedLanguages.Single(l => l.Name == "en-US");
            // Choosing the language that is already selected raises no further notification, so
            // the count stays at 1.
            Assert.Equal(1, changes);
        }
    }
}
