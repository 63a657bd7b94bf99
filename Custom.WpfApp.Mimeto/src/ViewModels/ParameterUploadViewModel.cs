/*
 * Lets the user pick a parameter container file and upload one of its packages to the device's
 * control and display boards. Picking a file sets the file name, which clears the cached
 * container. That clears the package collection, which clears the selected package and board
 * selection, and those reset the nullable enabled flags to null. The container, package collection
 * and flags are rebuilt lazily in their getters when the view re-reads them after each change
 * notification. Uploading reads each listed file from the container, sends it to the matching
 * board port while forwarding port progress into Progress, and reports each board's outcome in
 * ProgressMessage.
 */
using Custom.Core.Model.Xml;
using Custom.Model.Mimeto;
using Custom.Model.Io;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Custom.WpfApp.Mimeto.ViewModels
{
    /// <summary>
    /// Wires file selection and upload into a chain of cached properties, where each setter
    /// invalidates the values that depend on it.
    /// </summary>
    public class ParameterUploadViewModel : ViewModelBase
    {
        #region Private member

        /// <summary>
        /// Shared application model; it supplies the config that holds the last folder and the
        /// device whose ports receive the uploads.
        /// </summary>
        private MainModel m_mainModel;
        private MainConfig m_mainConfig;
        private string m_parameterPath;
        private string m_filenameParameterContainer;
        private ParameterContainer m_parameterContainer;
        /// <summary>
        /// The four nullable flags use null to mean "not yet computed"; their getters fill them on
        /// first read after a reset.
        /// </summary>
        private Nullable<bool> m_parameterUploadEnabled;
        private Nullable<bool> m_controlBoardEnabled;
        private Nullable<bool> m_displayBoardEnabled;
        private Nullable<bool> m_bothBoardEnabled;
        private AsyncCommandIfc m_selectParameterContainerCommand;
        private AsyncCommandIfc m_uploadParameterCommand;
        private double m_progress;
        private string m_progressMessage;
        private bool m_actionActive;
        /// <summary>
        /// Cached package list of the current container; null forces it to be read again from
        /// ParameterContainer.
        /// </summary>
        private Collection<ParameterPackage> m_parameterPackageColl;
        private ParameterPackage m_parameterPackageSelected;
        private BoardSelectionEnum m_boardSelection;
        #endregion

        #region Constructor

        /// <summary>
        /// The command lambdas read ParameterPath when they run, not here, so the dialog always
        /// opens in the folder that was most recently stored.
        /// </summary>
        public ParameterUploadViewModel()
        {
            m_mainModel = MainModel.Instance;
            m_mainConfig = m_mainModel.MainConfig;
            // Starts from the folder saved in the config, so the dialog reopens where the last
            // container was found.
            m_parameterPath = m_mainConfig.ParameterUploadPath;
            m_selectParameterContainerCommand = AsyncCommand.Create<bool>(() => { return SelectParameterContainer(ParameterPath); });
            m_uploadParameterCommand = AsyncCommand.Create<bool>(() => { return UploadParameter(); });
        }

        #endregion

        #region Public member

        #region Property

        /// <summary>
        /// The path of the last selected parameter container
        /// </summary>
        public string ParameterPath
        {
            get { return m_parameterPath; }
            set
            {
                // The config is written and saved only when the folder actually changes, so
                // picking another file in the same folder causes no save.
                if (m_parameterPath != value)
                {
                    m_parameterPath = value;
                    OnPropertyChanged("ParameterPath");
                    m_mainConfig.ParameterUploadPath = value;
                    m_mainModel.SaveMainConfig();
                }
            }
        }

        /// <summary>
        /// Gets the select parameter container command.
        /// </summary>
        public AsyncCommandIfc SelectParameterContainerCommand { get { return m_selectParameterContainerCommand; } }

        /// <summary>
        /// Gets the upload parameter command.
        /// </summary>
        public AsyncCommandIfc UploadParameterCommand { get { return m_uploadParameterCommand; } }

        /// <summary>
        /// Container file name
        /// </summary>
        public string FileNameParameterContainer
        {
            get { return m_filenameParameterContainer; }
            set
            {
                // The value is not compared, so setting the same name again still drops the cached
                // container and forces the file to be read again.
                m_filenameParameterContainer = value;
                OnPropertyChanged("FileNameParameterContainer");
                ParameterContainer = null;
            }
        }

        /// <summary>
        /// Parameter container
        /// </summary>
        public ParameterContainer ParameterContainer
        {
            get
            {
                if (m_parameterContainer == null)
                {
                    // The file is read from disk here on first access after a reset, not when the
                    // name is set.
                    m_parameterContainer = Custom.Core.Model.Zip.ParameterZip.ReadParameterContainer(m_filenameParameterContainer);
                    if (m_parameterContainer == null)
                    {
                        // An unreadable or missing file falls back to an empty container, so the
                        // getter never returns null and ParameterPackageColl can dereference it.
                        m_parameterContainer = new ParameterContainer();
                    }
                }
                return m_parameterContainer;
            }
            set
            {
                m_parameterContainer = value;
                OnPropertyChanged("ParameterContainer");
                // Nulling the collection makes its getter take the package list of the new
                // container on its next read.
                ParameterPackageColl = null;
            }
        }

        /// <summary>
        /// Parameter package collection
        /// </summary>
        public Collection<ParameterPackage> ParameterPackageColl
        {
            get
            {
                if (m_parameterPackageColl == null)
                {
                    // Reading ParameterContainer here may trigger the lazy file read above, so the
                    // first access to the list can load the container.
                    m_parameterPackageColl = ParameterContainer.ParameterPackageColl;
                }
                return m_parameterPackageColl;
            }
            set
            {
                m_parameterPackageColl = value;
                OnPropertyChanged("ParameterPackageColl");
                // A new package list makes the old selection and board choice meaningless, so both
                // are cleared, which also resets the enabled flags.
                ParameterPackageSelected = null;
                BoardSelection = BoardSelectionEnum.None;
            }
        }

        /// <summary>
        /// Selected parameter package
        /// </summary>
        public ParameterPackage ParameterPackageSelected
        {
            get { return m_parameterPackageSelected; }
            set
            {
                m_parameterPackageSelected = value;
                OnPropertyChanged("ParameterPackageSelected");
                // Each flag is set to null and a change notification is raised, so bindings
                // re-read it and the getter recomputes it from the new selection.
                ParameterUploadEnabled = null;
                ControlBoardEnabled = null;
                DisplayBoardEnabled = null;
                BothBoardEnabled = null;
            }
        }

        /// <summary>
        /// Board selection
        /// </summary>
        public BoardSelectionEnum BoardSelection
        {
            get { return m_boardSelection; }
            set
            {
                m_boardSelection = value;
                OnPropertyChanged("BoardSelection");
                // Only the upload flag depends on the board choice; the three board flags depend
                // on the package and port state alone.
                ParameterUploadEnabled = null;
            }
        }

        /// <summary>
        /// Progress value
        /// </summary>
        public double Progress
        {
            get
            {
                return m_progress;
            }

            set
            {
                if (m_progress != value)
                {
                    m_progress = value;
                    OnPropertyChanged("Progress");
                }
            }
        }

        /// <summary>
        /// Progress message
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return m_progressMessage;
            }
            set
            {
                if (m_progressMessage != value)
                {
                    m_progressMessage = value;
                    OnPropertyChanged("ProgressMessage");
                }
            }
        }

        /// <summary>
        /// Gets or sets the parameter upload enabled.
        /// </summary>
        public Nullable<bool> ParameterUploadEnabled
        {
            get
            {
                if (!m_parameterUploadEnabled.HasValue)
                {
                    // For example, with a package selected and the board choice None the flag is
                    // false; once a board is chosen it becomes true.
                    m_parameterUploadEnabled = ParameterPackageSelected != null && BoardSelection != BoardSelectionEnum.None;
                }
                return m_parameterUploadEnabled;
            }

            set
            {
                m_parameterUploadEnabled = value;
                OnPropertyChanged("ParameterUploadEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the Controlboard enabled status
        /// </summary>
        public Nullable<bool> ControlBoardEnabled
        {
            get
            {
                if (!m_controlBoardEnabled.HasValue)
                {
                    // The port state is queried only when the cache is empty, so a port that
                    // changes state is seen only after the selected package changes.
                    m_controlBoardEnabled = ParameterPackageSelected != null && m_mainModel.MctDevice.IsMctPortEnable("Controlboard");
                }
                return m_controlBoardEnabled;
            }

            set
            {
                m_controlBoardEnabled = value;
                OnPropertyChanged("ControlBoardEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the Displayboard enabled status
        /// </summary>
        public Nullable<bool> DisplayBoardEnabled
        {
            get
            {
                if (!m_displayBoardEnabled.HasValue)
                {
                    m_displayBoardEnabled = ParameterPackageSelected != null && m_mainModel.MctDevice.IsMctPortEnable("Displayboard");
                }
                return m_displayBoardEnabled;
            }

            set
            {
                m_displayBoardEnabled = value;
                OnPropertyChanged("DisplayBoardEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the Both boards enabled status
        /// </summary>
        public Nullable<bool> BothBoardEnabled
        {
            get
            {
                if (!m_bothBoardEnabled.HasValue)
                {
                    // Both ports must be enabled for the combined choice to be offered.
                    m_bothBoardEnabled = ParameterPackageSelected != null && m_mainModel.MctDevice.IsMctPortEnable("Controlboard") && m_mainModel.MctDevice.IsMctPortEnable("Displayboard");
                }
                return m_bothBoardEnabled;
            }

            set
            {
                m_bothBoardEnabled = value;
                OnPropertyChanged("BothBoardEnabled");
            }
        }

        /// <summary>
        /// Gets or sets whether the action is active
        /// </summary>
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
        #endregion

        #region Methodes

        /// <summary>
        /// Select the parameter container
        /// </summary>
        /// <param name="path">Path</param>
        /// <param name="token">Cancellation token</param>
        private async Task<bool> SelectParameterContainer(string path, CancellationToken token = default(CancellationToken))
        {
            // ConfigureAwait(true) resumes on the captured context, so the file dialog below is
            // created on the UI thread as WPF requires.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(true);

            bool result = false;

            OpenFileDialog dialog = new OpenFileDialog();
            // Two filter entries are given; the ZIP entry comes first and is the default.
            dialog.Filter = "ZIP container (*.zip)|*.zip|Binary container (*.fwc)|*.fwc";
            dialog.InitialDirectory = ParameterPath;
            dialog.Title = "Open Parameter Container";
            // ShowDialog returns a nullable bool; only true counts, so a cancelled dialog leaves
            // the path, file and result unchanged.
            bool? dresult = dialog.ShowDialog();
            if (dresult == true)
            {
                // The folder is stored before the file name is set, so the config is saved even
                // though the file name setter then resets all dependent state.
                ParameterPath = Path.GetDirectoryName(dialog.FileName);
                FileNameParameterContainer = dialog.FileName;
                result = true;
            }

            return result;
        }

        
        /// <summary>
        /// Repatition of the parameters to the boards
        /// </summary>
        /// <param name="token">Cancellation token</param>
        private async Task<bool> UploadParameter(CancellationToken token = default(CancellationToken))
        {
            // ConfigureAwait(false) lets the rest of the upload continue off the UI thread, so the
            // property changes below may be raised from a worker thread.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(false);

            bool result = false;

            ActionActive = true;

            // BoardSelection decides which parameter files of the selected package are included in
            // the list.
            List<ParameterInfo> parameterList = ParameterPackageSelected.GetParameterList(BoardSelection);

            // Each port's progress event is routed to the same handler, so progress from whichever
            // board is being written shows in Progress; the matching removal follows the upload
            // loop.
            foreach (KeyValuePair<string, MctPort> item in m_mainModel.MctDevice.Ports)
            {
                item.Value.CommandProgress += ParameterUploadViewModel_CommandProgress;
            }
            Progress = 0;
            // Both flags start true, so a board that receives no file counts as completed; each
            // SetParameter call overwrites the flag, so it reflects the last file sent to that
            // board.
            bool resultControlBoard = true;
            bool resultDisplayBoard = true;
            foreach (ParameterInfo parameterInfo in parameterList)
            {
                string content = null;

                // Null entries and files whose content cannot be read are skipped without changing
                // either board result.
                if (parameterInfo != null)
                {
                    content = Custom.Core.Model.Zip.ParameterZip.ReadParameterContent(m_filenameParameterContainer, parameterInfo.FileName);
                }
                if (content != null)
                {
                    ProgressMessage = string.Format("Uploading File '{0}' (Version {1} {2}, {3} Chars) ...",
                                        parameterInfo.FileName, parameterInfo.Version, parameterInfo.Date, content.Length);

                    // The text is encoded as UTF-8 and handed to the port as an in-memory stream.
                    byte[] buffer = Encoding.UTF8.GetBytes(content);
                    MemoryStream memoryStream = new MemoryStream(buffer);

                    // The board type in the parameter info selects the target port; any other type
                    // is skipped without affecting the results.
                    switch (parameterInfo.BoardType)
                    {
                        case "AEQControl2":
                            // If the control board port is not enabled, the file is not sent and
                            // that board is marked failed.
                            if (m_mainModel.MctDevice.IsMctPortEnable("Controlboard"))
                            {
                                resultControlBoard = m_mainModel.MctDevice.Ports["Controlboard"].SetParameter(memoryStream);
                            }
                            else
                            {
                                resultControlBoard = false;
                            }
                            break;
                        case "AEQDisplay2":
                            // The display board follows the same rule: a disabled port marks that
                            // board failed instead of sending.
                            if (m_mainModel.MctDevice.IsMctPortEnable("Displayboard"))
                            {
                                resultDisplayBoard = m_mainModel.MctDevice.Ports["Displayboard"].SetParameter(memoryStream);
                            }
                            else
                            {
                                resultDisplayBoard = false;
                            }
                            break;
                    }
                }
            }
            // The current thread pauses five seconds before the handlers are removed, so late
            // progress events from the ports still reach Progress during that window.
            System.Threading.Thread.Sleep(5000);

            // Removes the same handler from the same ports; without this, each later upload would
            // add another subscription and the handler would run several times per event.
            foreach (KeyValuePair<string, MctPort> item in m_mainModel.MctDevice.Ports)
            {
                item.Value.CommandProgress -= ParameterUploadViewModel_CommandProgress;
            }

            if (resultControlBoard && resultDisplayBoard)
            {
                ProgressMessage = "Parameter Upload COMPLETED!";
            }
            else
            {
                // When either board failed, the message names each board with its own outcome
                // word; for example, a control board success and a disabled display port give the
                // completed word for ControlBoard and the failure word for Displayboard.
                string controlBoardMessage = (resultControlBoard ? "COMPLETED" : "FAILDED");
                string displayBoardMessage = (resultDisplayBoard ? "COMPLETED" : "FAILDED");
                ProgressMessage = string.Format("Parameter Upload ControlBoard {0} and Displayboard {1}", controlBoardMessage, displayBoardMessage);
            }
            // The task result is true whatever the board outcomes were; success or failure is
            // reported only through ProgressMessage.
            result = true;

            // Clearing ActionActive signals the end of the upload to anything bound to it.
            ActionActive = false;
            return result;
        }

        /// <summary>
        /// The port reports an int that is stored in the double Progress; the setter skips equal
        /// values, so repeated reports raise no notification.
        /// </summary>
        private void ParameterUploadViewModel_CommandProgress(object sender, int progress)
        {
            Progress = progress;
        }
        #endregion
        #endregion
    }
}
