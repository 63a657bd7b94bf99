/*
 * Reads parameter sets from a control board, a display board or both, through the main model's
 * device ports, and writes them into one container file. Each selection setter clears a cached
 * enable flag to null and raises change notification, so bindings re-read the getter and it
 * recomputes. The select command shows a save dialog to pick the target file. The download command
 * builds the container description from the selections, reads each board's parameters, advances
 * the progress bar and writes the zip. While the download runs, ActionActive drives the ReadOnly
 * and IsEnabled flags through the same clear-and-recompute pattern.
 */
namespace Custom.WpfApp.Mimeto.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Custom.Core.Model.Xml;
    using Custom.Core.Model.Zip;
    using Custom.Model.Mimeto;
    using Custom.Model.Filter;
    using Welvirel.Eaf.Core.Helpers;
    using Welvirel.Eaf.WpfLib.Core.ViewModel;
    using Microsoft.Win32;

    public class ParameterDownloadViewModel : ViewModelBase
    {
        private MainModel m_mainModel;
        private MainConfig m_mainConfig;
        private BoardSelectionEnum m_boardSelection;
        private ParameterSetSelectionEnum m_parameterSetSelection;
        private string m_parameterSetName;
        private string m_parameterPath;
        /// <summary>
        /// Holds either the file chosen in the save dialog or a name derived on read from
        /// ParameterPath and ParameterSetName. Null means the name has not been chosen or derived
        /// yet.
        /// </summary>
        private string m_filenameParameterContainer;
        private double m_progress;
        private string m_progressMessage;
        /// <summary>
        /// Null in this and the other nullable flag fields means the value has not been computed
        /// yet. The matching getter fills it on the next read, and setting it to null forces a
        /// recompute.
        /// </summary>
        private bool? m_parameterDownloadEnabled;
        private Visibility m_progressBarVisibility;
        private bool? m_controlBoardEnabled;
        private bool? m_displayBoardEnabled;
        private bool? m_bothBoardEnabled;
        private bool? m_isEnabled;
        private bool? m_readOnly;
        private AsyncCommandIfc m_selectParameterContainerCommand;
        private AsyncCommandIfc m_downloadParameterCommand;
        /// <summary>
        /// True while DownloadParameter runs; ReadOnly and IsEnabled are derived from it.
        /// </summary>
        private bool m_actionActive;

        public ParameterDownloadViewModel()
        {
            // Model and config come from the shared MainModel instance, so ParameterPath takes its
            // start value from that config and writes its changes back to it.
            this.m_mainModel = MainModel.Instance;
            this.m_mainConfig = this.m_mainModel.MainConfig;
            // The progress bar stays hidden until a download starts.
            this.ProgressBarVisibility = System.Windows.Visibility.Hidden;
            this.m_parameterPath = this.m_mainConfig.ParameterDownloadPath;
            // The lambda reads ParameterPath each time the command runs, so the dialog opens in
            // the folder current at that moment, not the one at construction. Neither lambda
            // passes a token, so both methods get the default token, which cannot be cancelled.
            this.m_selectParameterContainerCommand = AsyncCommand.Create(() => this.SelectParameterContainer(this.ParameterPath));
            this.m_downloadParameterCommand = AsyncCommand.Create(() => this.DownloadParameter());
        }

        public BoardSelectionEnum BoardSelection
        {
            get
            {
                return this.m_boardSelection;
            }

            set
            {
                this.m_boardSelection = value;
                this.OnPropertyChanged("BoardSelection");
                // Assigning null clears the cached enable flag and raises its notification. The
                // bound view then reads the getter, which recomputes the flag from the new
                // selection.
                this.ParameterDownloadEnabled = null;
            }
        }

        public ParameterSetSelectionEnum ParameterSetSelection
        {
            get
            {
               return this.m_parameterSetSelection;
            }

            set
            {
                this.m_parameterSetSelection = value;
                this.OnPropertyChanged("ParameterSetSelection");
                this.ParameterDownloadEnabled = null;
            }
        }

        public string ParameterSetName
        {
            get
            {
                return this.m_parameterSetName;
            }

            set
            {
                this.m_parameterSetName = value;
                this.OnPropertyChanged("ParameterSetName");
                // Clearing the stored file name makes FileNameParameterContainer derive it again
                // from the new set name. Any file picked earlier in the dialog is discarded.
                this.FileNameParameterContainer = null;
                this.ParameterDownloadEnabled = null;
            }
        }

        public string ParameterPath
        {
            get
            {
                return this.m_parameterPath;
            }

            set
            {
                // The equality check stops an unchanged value from raising a notification or
                // saving the config again.
                if (this.m_parameterPath != value)
                {
                    this.m_parameterPath = value;
                    this.OnPropertyChanged("ParameterPath");
                    this.m_mainConfig.ParameterDownloadPath = value;
                    this.m_mainModel.SaveMainConfig();
                }
            }
        }

        public string FileNameParameterContainer
        {
            get
            {
                // A name is derived only when no file has been chosen and a set name exists. For
                // example, ParameterPath "Params" and name "Set1" give "Params\Set1.zip". The
                // result is stored, so a later change to ParameterPath alone does not change it.
                if (this.m_filenameParameterContainer == null && !string.IsNullOrEmpty(this.m_parameterSetName))
                {
                    this.m_filenameParameterContainer = System.IO.Path.Combine(this.ParameterPath, this.m_parameterSetName + ".zip");
                }

                return this.m_filenameParameterContainer;
            }

            set
            {
                this.m_filenameParameterContainer = value;
                this.OnPropertyChanged("FileNameParameterContainer");
                this.ParameterDownloadEnabled = null;
            }
        }

        public AsyncCommandIfc SelectParameterContainerCommand
        {
            get
            {
                return this.m_selectParameterContainerCommand;
            }
        }

        public AsyncCommandIfc DownloadParameterCommand
        {
            get
            {
                return this.m_downloadParameterCommand;
            }
        }

        public double Progress
        {
            get
            {
                return this.m_progress;
            }

            set
            {
                if (this.m_progress != value)
                {
                    this.m_progress = value;
                    this.OnPropertyChanged("Progress");
                }
            }
        }

        public string ProgressMessage
        {
            get
            {
                return this.m_progressMessage;
            }

            set
            {
                if (this.m_progressMessage != value)
                {
                    this.m_progressMessage = value;
                    this.OnPropertyChanged("ProgressMessage");
                }
            }
        }

        public bool? ParameterDownloadEnabled
        {
            get
            {
                if (!this.m_parameterDownloadEnabled.HasValue)
                {
                    // Download is enabled only when a board and a parameter set are chosen and
                    // both a set name and a target file name exist. Reading
                    // FileNameParameterContainer here may derive and store that name.
                    this.m_parameterDownloadEnabled = this.BoardSelection != BoardSelectionEnum.None &&
                                                      this.ParameterSetSelection != ParameterSetSelectionEnum.None &&
                                                      !string.IsNullOrEmpty(this.ParameterSetName) &&
                                                      !string.IsNullOrEmpty(this.FileNameParameterContainer);
                }

                return this.m_parameterDownloadEnabled.Value;
            }

            set
            {
                this.m_parameterDownloadEnabled = value;
                this.OnPropertyChanged("ParameterDownloadEnabled");
            }
        }

        public Visibility ProgressBarVisibility
        {
            get
            {
                return this.m_progressBarVisibility;
            }

            set
            {
                this.m_progressBarVisibility = value;
                this.OnPropertyChanged("ProgressBarVisibility");
            }
        }

        public bool? ControlBoardEnabled
        {
            get
            {
                if (!this.m_controlBoardEnabled.HasValue)
                {
                    // The device is queried once, on the first read, and the answer is kept. It is
                    // queried again only after the setter stores null.
                    this.m_controlBoardEnabled = this.m_mainModel.MctDevice.IsMctPortEnable("Controlboard");
                }

                return this.m_controlBoardEnabled.Value;
            }

            set
            {
                this.m_controlBoardEnabled = value;
                this.OnPropertyChanged("ControlBoardEnabled");
            }
        }

        public bool? DisplayBoardEnabled
        {
            get
            {
                if (!this.m_displayBoardEnabled.HasValue)
                {
                    this.m_displayBoardEnabled = this.m_mainModel.MctDevice.IsMctPortEnable("Displayboard");
                }

                return this.m_displayBoardEnabled.Value;
            }

            set
            {
                this.m_displayBoardEnabled = value;
                this.OnPropertyChanged("DisplayBoardEnabled");
            }
        }

        public bool? BothBoardEnabled
        {
            get
            {
                if (!this.m_bothBoardEnabled.HasValue)
                {
                    // Both ports must be enabled. The && skips the display query when the control
                    // port is disabled.
                    this.m_bothBoardEnabled = this.m_mainModel.MctDevice.IsMctPortEnable("Controlboard") && this.m_mainModel.MctDevice.IsMctPortEnable("Displayboard");
                }

                return this.m_bothBoardEnabled.Value;
            }

            set
            {
                this.m_bothBoardEnabled = value;
                this.OnPropertyChanged("BothBoardEnabled");
            }
        }


        public bool? ReadOnly
        {
            get
            {
                if (!this.m_readOnly.HasValue)
                {
                    // ReadOnly mirrors ActionActive, and IsEnabled below is its inverse. Both are
                    // recomputed after ActionActive clears them.
                    this.m_readOnly = this.ActionActive;
                }

                return this.m_readOnly.Value;
            }

            set
            {
                this.m_readOnly = value;
                this.OnPropertyChanged("ReadOnly");
            }
        }

        public bool? IsEnabled
        {
            get
            {
                if (!this.m_isEnabled.HasValue)
                {
                    this.m_isEnabled = !this.ActionActive;
                }

                return this.m_isEnabled.Value;
            }

            set
            {
                this.m_isEnabled = value;
                this.OnPropertyChanged("IsEnabled");
            }
        }

        public bool ActionActive
        {
            get
            {
                return this.m_actionActive;
            }

            set
            {
                this.m_actionActive = value;
                // Both derived flags are reset to null and notified, so bindings re-read them
                // against the new ActionActive value.
                this.ReadOnly = null;
                this.IsEnabled = null;
                this.OnPropertyChanged("ActionActive");
            }
        }

        private async Task<bool> SelectParameterContainer(string path, CancellationToken token = default(CancellationToken))
        {
            // The short delay makes the method yield before the dialog is shown.
            // ConfigureAwait(true) resumes on the captured context, so the dialog is created on
            // the calling UI thread rather than on a thread-pool thread.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(true);

            bool result = false;

            // Configure save file dialog box
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "ZIP container (*.zip)|*.zip|Binary container (*.fwc)|*.fwc";
            saveFileDialog.InitialDirectory = this.ParameterPath;
            saveFileDialog.Title = "Define file name for Parameter Container";

            // Show save file dialog box
            bool? dlgResult = saveFileDialog.ShowDialog();

            // Process save file dialog box results
            if (dlgResult == true)
            {
                // The folder is stored first, which persists it to the config. The full chosen
                // name then replaces any derived name and clears the download-enabled cache.
                this.ParameterPath = Path.GetDirectoryName(saveFileDialog.FileName);
                this.FileNameParameterContainer = saveFileDialog.FileName;
                result = true;
            }

            // If the dialog is cancelled or closed (null or false), the path and file stay
            // unchanged and false is returned.
            return result;
        }

        private async Task<bool> DownloadParameter(CancellationToken token = default(CancellationToken))
        {
            // ConfigureAwait(false) lets the rest of the method, including the board reads and
            // waits, continue on a thread-pool thread instead of the captured context. The
            // property changes below are therefore raised from that thread.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(false);

            bool result = false;

            // Setting ActionActive first makes the view read-only and disabled for the whole
            // download.
            this.ActionActive = true;
            this.ProgressBarVisibility = System.Windows.Visibility.Visible;

            List<string> parameterSetList = new List<string>();

            // These two switches map the selection to set names. All gives [All], Custom gives
            // [Custom], Both gives [All, Custom], and any other value leaves the list empty.
            switch (this.ParameterSetSelection)
            {
                case ParameterSetSelectionEnum.All:
                case ParameterSetSelectionEnum.Both:
                    parameterSetList.Add("All");
                    break;
                default:
                    break;
            }

            switch (this.ParameterSetSelection)
            {
                case ParameterSetSelectionEnum.Custom:
                case ParameterSetSelectionEnum.Both:
                    parameterSetList.Add("Custom");
                    break;
                default:
                    break;
            }

            // count is the expected number of board reads and divides the progress range. For
            // example, both boards and both sets give 2 × 2 = 4 steps of 25 each. With an empty
            // list the loops below never run, so the division never happens.
            int multiply = this.BoardSelection == BoardSelectionEnum.Both ? 2 : 1;
            int count = multiply * parameterSetList.Count;

            ////Generate container
            ParameterContainer parameterContainer = new ParameterContainer()
                                                    {
                                                        ParameterContainerInfo = new ParameterContainerInfo()
                                                        {
                                                            Version = "1.0",
                                                            ReleaseDate = new DateTime(2016, 4, 7)}
                                                    };

            foreach (string parameterSet in parameterSetList)
            {
                // Index numbers packages from 1 in insertion order. The name joins the set name
                // and the set, for example Set1_All.
                var parameterPackageXml = new ParameterPackage()
                                          {
                                              Index = parameterContainer.ParameterPackageColl.Count + 1,
                                              Name = this.ParameterSetName + "_" + parameterSet
                                          };

                switch (this.BoardSelection)
                {
                    case BoardSelectionEnum.ControlBoard:
                    case BoardSelectionEnum.Both:
                        // A board entry is added only if its port is enabled at this moment, so a
                        // package may hold two, one or no entries.
                        if (this.m_mainModel.MctDevice.IsMctPortEnable("Controlboard"))
                        {
                            parameterPackageXml.ParameterColl.Add(new ParameterInfo()
                                                                  {
                                                                      BoardType = "AEQControl2",
                                                                      ParameterSet = parameterSet
                                                                  });
                        }

                        break;
                    default:
                        break;
                }
                
                switch (this.BoardSelection)
                {
                    case BoardSelectionEnum.DisplayBoard:
                    case BoardSelectionEnum.Both:
                        if (this.m_mainModel.MctDevice.IsMctPortEnable("Displayboard"))
                        {
                            parameterPackageXml.ParameterColl.Add(new ParameterInfo()
                                                                  {
                                                                      BoardType = "AEQDisplay2",
                                                                      ParameterSet = parameterSet
                                                                  });
                        }

                        break;
                    default:
                        break;
                }

                // The package is added even when it has no board entries.
                parameterContainer.ParameterPackageColl.Add(parameterPackageXml);
            }

            var parameterZip = new ParameterZip()
                                {
                                    ContentXml = parameterContainer
                                };

            // Progress bar
            this.Progress = 0;

            // Get parameters and put to zip container
            string parameterString = string.Empty;
            string swVersion = string.Empty;

            // This second pass walks the packages just built and fills each entry from its board.
            foreach (var parameterPackageXml in parameterContainer.ParameterPackageColl)
            {
                foreach (var parameterInfo in parameterPackageXml.ParameterColl)
                {
                    this.ProgressMessage = string.Format("Downloading parameter set '{0}' from board '{1}' ...",
                                                         parameterInfo.ParameterSet,
                                                         parameterInfo.BoardType);

                    // The strings are reset for each entry, so a skipped read cannot carry the
                    // previous board's text or version into this entry.
                    parameterString = string.Empty;
                    swVersion = string.Empty;

                    switch (parameterInfo.BoardType)
                    {
                        case "AEQControl2":
                            // The port is checked again at read time. If it is disabled, both
                            // strings stay empty for this entry.
                            if (this.m_mainModel.MctDevice.IsMctPortEnable("Controlboard"))
                            {
                                swVersion = this.m_mainModel.MctDevice.Ports["Controlboard"].GetSoftwareVersionFromCache();

                                switch (parameterInfo.ParameterSet)
                                {
                                    case "All":
                                        this.m_mainModel.MctDevice.Ports["Controlboard"].GetParameters(out parameterString);
                                        break;

                                    case "Custom":
                                        // Custom reads only the parameters that the board's filter
                                        // object selects, while All reads the full set.
                                        ParameterFilterControlBoard filterControlBoard = new ParameterFilterControlBoard();
                                        this.m_mainModel.MctDevice.Ports["Controlboard"].GetFilterdParameters(filterControlBoard, out parameterString);
                                        break;

                                    default:
                                        break;
                                }
                            }

                            break;

                        case "AEQDisplay2":
                            if (this.m_mainModel.MctDevice.IsMctPortEnable("Displayboard"))
                            {
                                swVersion = this.m_mainModel.MctDevice.Ports["Displayboard"].GetSoftwareVersionFromCache();

                                switch (parameterInfo.ParameterSet)
                                {
                                    case "All":
                                        this.m_mainModel.MctDevice.Ports["Displayboard"].GetParameters(out parameterString);
                                        break;

                                    case "Custom":
                                        ParameterFilterDisplayBoard filterDisplayBoard = new ParameterFilterDisplayBoard();
                                        this.m_mainModel.MctDevice.Ports["Displayboard"].GetFilterdParameters(filterDisplayBoard, out parameterString);
                                        break;

                                    default:
                                        break;
                                }
                            }

                            break;

                        default:
                            break;
                    }

                    // Version and date are stamped on every entry, even when nothing was read, in
                    // which case the version is empty.
                    parameterInfo.Version = swVersion;
                    parameterInfo.Date = DateTime.Today;

                    // Only entries with parameter text add a file to the zip. The entry itself
                    // stays in the container description either way, since ContentXml is the same
                    // container object.
                    if (!string.IsNullOrEmpty(parameterString))
                    {
                        parameterZip.ContentParameterList.Add(new ZipHelper.ZipContent(parameterInfo.FileName, parameterString));
                    }

                    // Each entry advances the bar by an equal share of 100.
                    this.Progress += 100.0 / count;

                    // Blocks the current thread for five seconds after each entry, before the next
                    // read.
                    System.Threading.Thread.Sleep(5000);
                }
            }

            // The zip is written to the chosen or derived file name, and its boolean result picks
            // the final message.
            result = parameterZip.WriteToFile(this.FileNameParameterContainer);

            // Clearing ActionActive makes the view editable again, and the bar is hidden.
            this.ActionActive = false;
            this.ProgressBarVisibility = System.Windows.Visibility.Hidden;
            this.ProgressMessage = result ? "Download COMPLETED!" : "Download FAILED!";

            return result;
        }
    }
}
