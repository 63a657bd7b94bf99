/*
 * Runs the application's main window. It builds the window's view model and registers a flyout
 * region with the Prism region manager. It also watches four child view models for their
 * ActionActive flag, so every tab is locked while any one of them is busy. Every close attempt,
 * from the window frame or the close button, is cancelled and routed into one async method. That
 * method asks the user through a MahApps dialog and only on confirmation shuts down the device
 * held by the shared main model and then the application. A tab change resets the board selection
 * properties of the upload and download view models.
 */
namespace Custom.WpfApp.Mimeto.Views {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;
    using Microsoft.Practices.ServiceLocation;
    using Microsoft.Practices.Unity;
    using Welvirel.Eaf.Core.Infrastructure;
    using Constants = Welvirel.Eaf.Core.Infrastructure.Constants;
    using Welvirel.Eaf.Core.Infrastructure.Interfaces;
    using Prism.Regions;
    using Custom.Model.Mimeto;
    using Custom.WpfApp.Mimeto.ViewModels;
    using Custom.WpfLib.View;

    public partial class MainWindow : ApplicationWindowBase {
        #region fields
        /// <summary>
        /// Set from the dialog result in MetroWindow_Closing and read there to decide whether the
        /// device and the application are shut down.
        /// </summary>
        private bool m_shutdown;
        private IUnityContainer m_unityContainer;
        private MainWindowViewModel m_mainWindowViewModel;
        /// <summary>
        /// Combined busy state of the four child view models, kept up to date by
        /// ViewModel_PropertyChanged; it decides which of the two close dialogs is shown.
        /// </summary>
        private bool m_actionActive;
        private MainModel m_mainModel = MainModel.Instance;
        #endregion
        #region constructors
        /// <summary>
        /// The region manager may be null, in which case the flyout region is simply not
        /// registered.
        /// </summary>
        public MainWindow(IRegionManager regionManager) {
            this.InitializeComponent();
            // The background is made transparent only at runtime, so the designer keeps its normal
            // rendering.
            if (!DesignerProperties.GetIsInDesignMode(this)) {
                this.Background = System.Windows.Media.Brushes.Transparent;
            }
            this.m_mainWindowViewModel = new MainWindowViewModel();
            this.DataContext = this.m_mainWindowViewModel;
            this.m_unityContainer = ServiceLocator.Current.GetInstance<IUnityContainer>();

            // FlyoutRegion
            if (regionManager != null) {
                this.SetRegionManager(regionManager, this.flyoutsControlRegion, Constants.RegionNames.FlyoutRegion);
            }

            // All four child view models share one handler, because the tabs are locked by their
            // combined state rather than by any single one.
            this.m_mainWindowViewModel.InfoViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.m_mainWindowViewModel.FirmwareUploadViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.m_mainWindowViewModel.ParameterUploadViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            this.m_mainWindowViewModel.ParameterDownloadViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
        }
        #endregion
        #region normal method
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (e.PropertyName.Equals("ActionActive")) {
                // Logical OR over all four flags: if only the firmware upload reports true, the
                // result is true and all four tabs are disabled, the busy one included, until
                // every flag is false again.
                this.m_actionActive = this.m_mainWindowViewModel.InfoViewModel.ActionActive || this.m_mainWindowViewModel.FirmwareUploadViewModel.ActionActive || this.m_mainWindowViewModel.ParameterUploadViewModel.ActionActive || this.m_mainWindowViewModel.ParameterDownloadViewModel.ActionActive;
                this.m_mainWindowViewModel.MainWindowTabInfoEnabled = !this.m_actionActive;
                this.m_mainWindowViewModel.MainWindowTabFirmwareUpLoadEnabled = !this.m_actionActive;
                this.m_mainWindowViewModel.MainWindowTabParameterUpLoadEnabled = !this.m_actionActive;
                this.m_mainWindowViewModel.MainWindowTabParameterDownLoadEnabled = !this.m_actionActive;
            }
        }

        /// <summary>
        /// Gives the target control a region name and attaches the manager to it, so Prism can
        /// place views into that control.
        /// </summary>
        private void SetRegionManager(IRegionManager regionManager, DependencyObject regionTarget, string regionName) {
            RegionManager.SetRegionName(regionTarget, regionName);
            RegionManager.SetRegionManager(regionTarget, regionManager);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            // Closing is always cancelled here because the confirmation dialog is awaited
            // asynchronously. The real exit happens later through Application.Current.Shutdown,
            // not by letting this close proceed.
            e.Cancel = true;
            this.MetroWindow_Closing(null, null);
        }
        #endregion
        #region button event
        private void Close_Click(object sender, RoutedEventArgs e) {
            this.MetroWindow_Closing(null, null);
        }

        private void Settings_Click(object sender, RoutedEventArgs e) {
            this.m_unityContainer.Resolve<IApplicationCommands>().ShowFlyoutCommand.Execute("ShellSettingsFlyout");
        }

        private void Help_Click(object sender, RoutedEventArgs e) {
            this.m_unityContainer.Resolve<IApplicationCommands>().ShowFlyoutCommand.Execute("ShellInfosFlyout");
        }

        /// <summary>
        /// Sender and event args are not used, and both callers pass null. The localizer service is
        /// resolved by name from the Unity container on each call.
        /// </summary>
        private async void MetroWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            var localizerService = this.m_unityContainer.Resolve<ILocalizerService>(Constants.ServiceNames.LocalizerService);

            if (!this.m_actionActive) {
                var mySettings = new MetroDialogSettings() {
                    AffirmativeButtonText = localizerService.GetLocalizedString("MainWindowCloseDialogQuit"),
                    NegativeButtonText = localizerService.GetLocalizedString("MainWindowCloseDialogCancel"),
                    AnimateShow = true,
                    AnimateHide = false
                };

                MessageDialogResult result = await DialogManager.ShowMessageAsync(this, localizerService.GetLocalizedString("MainWindowCloseDialogQuitApp"), localizerService.GetLocalizedString("MainWindowCloseDialogSureQuitApp"), MessageDialogStyle.AffirmativeAndNegative, mySettings);

                // Only the affirmative button, labelled with the quit text, sets m_shutdown;
                // cancelling or any other result leaves the application running.
                this.m_shutdown = result == MessageDialogResult.Affirmative;
            }
            else {
                // While an action is running, the user gets a one-button informational dialog, and
                // shutdown is refused whatever they press.
                var mySettings = new MetroDialogSettings() {
                    AffirmativeButtonText = localizerService.GetLocalizedString("MainWindowCloseDialogCancel"),
                    AnimateShow = true,
                    AnimateHide = false
                };

                await DialogManager.ShowMessageAsync(this, localizerService.GetLocalizedString("MainWindowCloseDialogQuitAppActionRunning"), localizerService.GetLocalizedString("MainWindowCloseDialogCancelQuitAppActionRunning"), MessageDialogStyle.Affirmative, mySettings);
                this.m_shutdown = false;
            }

            // The device in the shared main model is shut down first, then the WPF application.
            if (this.m_shutdown) {
                this.m_mainModel.MctDevice.Shutdown();
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Each check is independent, so only the view model of whichever tab is currently selected
        /// has ControlBoardEnabled, DisplayBoardEnabled and BothBoardEnabled set back to null. When
        /// the info tab is selected, nothing changes.
        /// </summary>
        private void MainTabControl_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            if (this.MainWindowTabFirmwareUpLoad.IsSelected) {
                this.m_mainWindowViewModel.FirmwareUploadViewModel.ControlBoardEnabled = null;
                this.m_mainWindowViewModel.FirmwareUploadViewModel.DisplayBoardEnabled = null;
                this.m_mainWindowViewModel.FirmwareUploadViewModel.BothBoardEnabled = null;
            }

            if (this.MainWindowTabParameterUpLoad.IsSelected) {
                this.m_mainWindowViewModel.ParameterUploadViewModel.ControlBoardEnabled = null;
                this.m_mainWindowViewModel.ParameterUploadViewModel.DisplayBoardEnabled = null;
                this.m_mainWindowViewModel.ParameterUploadViewModel.BothBoardEnabled = null;
            }

            if (this.MainWindowTabParameterDownLoad.IsSelected) {
                this.m_mainWindowViewModel.ParameterDownloadViewModel.ControlBoardEnabled = null;
                this.m_mainWindowViewModel.ParameterDownloadViewModel.DisplayBoardEnabled = null;
                this.m_mainWindowViewModel.ParameterDownloadViewModel.BothBoardEnabled = null;
            }
        }
        #endregion
    }
}
