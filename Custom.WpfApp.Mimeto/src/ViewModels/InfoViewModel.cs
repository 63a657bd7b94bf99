/*
 * Reads firmware and bootloader versions from the controlboard and displayboard ports of the
 * device held by MainModel, and exposes them as change-notifying string properties for binding.
 * Each of the two async commands sets ActionActive and shows the progress bar, clears the version
 * fields it refreshes, and calls InitPorts. It then queries each enabled port or fills in
 * placeholders, and finally resets both flags. The display-board fields are shared: they show the
 * extensionboard version when the controlboard reports one, and the displayboard otherwise.
 */
using System.Collections.Generic;
using System.Windows;
using System;
using System.Threading.Tasks;
using System.Threading;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using Custom.Model.Io;
using Custom.Model.Mimeto;

namespace Custom.WpfApp.Mimeto.ViewModels
{
    public class InfoViewModel : ViewModelBase
    {
        /// <summary>
        /// Device taken once from MainModel in the constructor; every port check and read goes
        /// through it.
        /// </summary>
        private MctDevice m_mctDevice;
        private string m_titleControlboard;
        private string m_firmwareVersionControlboard;
        private string m_bootloaderVersionControlboard;
        private string m_titleDisplayboard;
        private string m_firmwareVersionDisplayboard;
        private string m_bootloaderVersionDisplayboard;
        private Visibility m_progressBarVisibility;
        private AsyncCommandIfc m_refreshCommandSoftware;
        private AsyncCommandIfc m_refreshCommandBootLoader;

        /// <summary>
        /// Set true at the start and false at the end of both refresh methods.
        /// </summary>
        private bool m_actionActive;

        public InfoViewModel()
        {
            m_mctDevice = MainModel.Instance.MctDevice;
            ProgressBarVisibility = Visibility.Hidden;
            // The lambdas pass no token, so both refresh methods run with the default token and
            // cannot be cancelled through it.
            m_refreshCommandSoftware = AsyncCommand.Create<bool>(() => this.RefreshSoftwareVersion());
            m_refreshCommandBootLoader = AsyncCommand.Create<bool>(() => this.RefreshBootLoader());
        }

        public Welvirel.Eaf.WpfLib.Core.ViewModel.AsyncCommandIfc RefreshCommandSoftware
        {
            get
            {
                return m_refreshCommandSoftware;
            }
        }

        public Welvirel.Eaf.WpfLib.Core.ViewModel.AsyncCommandIfc RefreshCommandBootLoader
        {
            get
            {
                return m_refreshCommandBootLoader;
            }
        }

        /// <summary>
        /// Like every setter here, this assigns and raises PropertyChanged unconditionally, even
        /// when the value is unchanged; the string passed must match the property name for bindings
        /// to update.
        /// </summary>
        public string TitleControlboard
        {
            get
            {
                return m_titleControlboard;
            }
            set
            {
                m_titleControlboard = value;
                OnPropertyChanged("TitleControlboard");
            }
        }
        public string FirmwareVersionControlboard
        {
            get
            {
                return m_firmwareVersionControlboard;
            }
            set
            {
                m_firmwareVersionControlboard = value;
                OnPropertyChanged("FirmwareVersionControlboard");
            }
        }
        public string BootloaderVersionControlboard
        {
            get
            {
                return m_bootloaderVersionControlboard;
            }
            set
            {
                m_bootloaderVersionControlboard = value;
                OnPropertyChanged("BootloaderVersionControlboard");
            }
        }
        public string TitleDisplayboard
        {
            get
            {
                return m_titleDisplayboard;
            }
            set
            {
                m_titleDisplayboard = value;
                OnPropertyChanged("TitleDisplayboard");
            }
        }
        public string FirmwareVersionDisplayboard
        {
            get
            {
                return m_firmwareVersionDisplayboard;
            }
            set
            {
                m_firmwareVersionDisplayboard = value;
                OnPropertyChanged("FirmwareVersionDisplayboard");
            }
        }
        public string BootloaderVersionDisplayboard
        {
            get
            {
                return m_bootloaderVersionDisplayboard;
            }
            set
            {
                m_bootloaderVersionDisplayboard = value;
                OnPropertyChanged("BootloaderVersionDisplayboard");
            }
        }

        // -----------------------------------------------
        // Action / Status Widgets
        // -----------------------------------------------
        public Visibility ProgressBarVisibility
        {
            get
            {
                return m_progressBarVisibility;
            }
            set
            {
                m_progressBarVisibility = value;
                OnPropertyChanged("ProgressBarVisibility");
            }
        }
        public bool ActionActive
        {
            get
            {
                return m_actionActive;
            }
            set
            {
                m_actionActive = value;
                OnPropertyChanged("ActionActive");
            }
        }

        private async Task<bool> RefreshSoftwareVersion(CancellationToken token = default)
        {
            // Task.Delay with ConfigureAwait(false) moves the rest of the method off the calling
            // thread, so the blocking Thread.Sleep calls and port reads below do not run on the UI
            // thread.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(false);

            bool result = false;

            ActionActive = true;
            ProgressBarVisibility = Visibility.Visible;

            // Only the software fields are cleared: titles and versions are null while the read
            // runs, and the bootloader fields keep their last values.
            TitleControlboard = null;
            FirmwareVersionControlboard = null;
            TitleDisplayboard = null;
            FirmwareVersionDisplayboard = null;

            m_mctDevice.InitPorts();

            // Starts empty so that, when no controlboard is enabled, Count is 0 and the
            // displayboard branch below still runs.
            Dictionary<string,string> dictionaryControlboard = new Dictionary<string, string>();

            // read connected controlboard/extensionboard
            if(m_mctDevice.IsMctPortEnable("Controlboard"))
            {
                TitleControlboard = "Controlboard";
                // GetSoftwareVersion returns the controlboard version and fills the dictionary
                // through out, replacing the empty one created above.
                FirmwareVersionControlboard = m_mctDevice.Ports["Controlboard"].GetSoftwareVersion(out dictionaryControlboard);

                // extensionboard SWE info
                if (dictionaryControlboard.Count.Equals(2))
                {
                    // Exactly two entries mark an attached extensionboard, whose "SWE" entry is
                    // shown in the display-board fields; a count of 1 or 3 is treated as no
                    // extensionboard.
                    TitleDisplayboard = "Extensionboard";
                    FirmwareVersionDisplayboard = dictionaryControlboard["SWE"];
                }
                // Each board step pauses 1000 ms: about 1 s in total with an extensionboard, and 2
                // s when the displayboard is also queried.
                Thread.Sleep(1000);
            }
            else 
            { 
                TitleControlboard = "NO BOARD";
                FirmwareVersionControlboard = "-"; 
                Thread.Sleep(1000);
            }

            // read connected displayboard
            if (!dictionaryControlboard.Count.Equals(2))
            {
                // The displayboard is queried only when no extensionboard was found, because both
                // share the display-board fields.
                if(m_mctDevice.IsMctPortEnable("Displayboard"))
                {
                    TitleDisplayboard = "Displayboard";
                    // The displayboard's dictionary is not used; only the returned version string
                    // is shown.
                    FirmwareVersionDisplayboard = m_mctDevice.Ports["Displayboard"].GetSoftwareVersion(out Dictionary<string,string> dictionaryDisplayboard);
                    Thread.Sleep(1000);
                }
                else 
                { 
                    TitleDisplayboard = "NO BOARD";
                    FirmwareVersionDisplayboard = "-"; 
                    Thread.Sleep(1000);
                }
            }

            // Every path that reaches here returns true; no port result is checked.
            result = true;

            ActionActive = false;
            ProgressBarVisibility = Visibility.Hidden;

            return result;
        }

        private async Task<bool> RefreshBootLoader(CancellationToken token = default)
        {
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(false);

            bool result = false;

            ActionActive = true;
            ProgressBarVisibility = Visibility.Visible;

            // Only the bootloader fields are cleared; software versions and titles stay as they
            // are.
            BootloaderVersionControlboard = null;
            BootloaderVersionDisplayboard = null;

            m_mctDevice.InitPorts();

            // read connected controlboard/extensionboard
            if(m_mctDevice.IsMctPortEnable("Controlboard"))
            {
                // The version comes from the out parameter; any return value of
                // GetBootLoaderVersion is ignored.
                m_mctDevice.Ports["Controlboard"].GetBootLoaderVersion(out string bootLoaderVersion);
                BootloaderVersionControlboard = bootLoaderVersion;
                Thread.Sleep(500);
            }
            else 
            { 
                // A missing board shows "-" with no "NO BOARD" title, unlike the software refresh.
                BootloaderVersionControlboard = "-"; 
                Thread.Sleep(500);
            }

            // read connected displayboard
            if (m_mctDevice.IsMctPortEnable("Displayboard"))
            {
                // Unlike the software refresh, the displayboard is queried whenever its port is
                // enabled, regardless of any extensionboard.
                m_mctDevice.Ports["Displayboard"].GetBootLoaderVersion(out string bootLoaderVersion);
                BootloaderVersionDisplayboard = bootLoaderVersion;
                Thread.Sleep(500);
            }
            else 
            { 
                BootloaderVersionDisplayboard = "-"; 
                Thread.Sleep(500);
            }

            // With the two 500 ms pauses, each bootloader refresh blocks for about 6 s before the
            // progress bar is hidden.
            Thread.Sleep(5000);
            result = true;

            ActionActive = false;
            ProgressBarVisibility = Visibility.Hidden;

            return result;
        }
    }
}
