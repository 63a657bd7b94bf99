/*
 * Drives the firmware upload screen: the user picks a container file, chooses a package from it
 * and a board selection, then uploads the matching firmware files to the device's board ports. The
 * properties form an invalidation chain. Setting the file name clears the container, which clears
 * the package list, which clears the selected package and the board selection, which in turn clear
 * the cached upload-enable flag; the package also clears the board-enable flags. Each getter
 * rebuilds its value lazily on the next read. The upload listens to progress events on every port,
 * sends each file to its board's port, and then reports a combined result in ProgressMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Welvirel.Eaf.WpfLib.Core.ViewModel;
using Welvirel.Eaf.Core.Model;

using Custom.Model.Mimeto;
using Custom.Model.Io;
using Custom.Core.Model.Xml;
using Custom.Core.Model.Zip;

using Microsoft.Win32;

namespace Custom.WpfApp.Mimeto.ViewModels 
{
    public class FirmwareUploadViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared singleton model; it gives access to the configuration, the device ports and
        /// config saving.
        /// </summary>
        MainModel m_mainModel;

        MainConfig m_mainConfig;
        
        /// <summary>
        /// Last used container directory, seeded from the saved configuration so the open dialog
        /// starts there again.
        /// </summary>
        string m_firmwarePath;

        string m_filenameFirmwareContainer;

        FirmwareContainer m_firmwareContainer;

        Collection<FirmwarePackage> m_firmwarePackageColl;

        FirmwarePackage m_firmwarePackageSelected;

        BoardSelectionEnum m_boardSelection;

        double m_progress;

        string m_progressMessage;

        // FirmwareUploadEnabled

        bool? m_firmwareUploadEnabled;
        
        // <-- Enable "Upload Firmware" / "Upload Firmware to ControlBoard" / "Upload Firmware to DisplayBoard" / "Upload Firmware to both Boards" Buttons

        bool? m_controlBoardEnabled;

        bool? m_displayBoardEnabled;
        
        bool? m_bothBoardEnabled;

        // -->

        // CommandIfc

        AsyncCommandIfc m_selectFirmwareContainerCommand;

        AsyncCommandIfc m_uploadFirmwareCommand;

        bool m_actionActive;

        #region CTORs

        public FirmwareUploadViewModel()
        {
            m_mainModel = MainModel.Instance;

            m_mainConfig = m_mainModel.MainConfig;

            m_firmwarePath = m_mainConfig.FirmwareUploadPath;
            
            // Both commands pass CancellationToken.None, so neither operation can be cancelled
            // through its token.
            m_selectFirmwareContainerCommand = AsyncCommand.Create(() =>
                    SelectFirmwareContainer(FirmwarePath, CancellationToken.None));

            m_uploadFirmwareCommand = AsyncCommand.Create(() =>
                    UploadFirmware(CancellationToken.None));

            return;
        }

        #endregion CTORs

        #region The Fuctions ... 

        public String FirmwarePath
        {
            get
            {
                return m_firmwarePath;
            }

            set
            {
                // Only a real change is persisted, so repeated assignments of the same directory
                // do not rewrite the configuration.
                if (m_firmwarePath != value)
                {
                    m_firmwarePath = value;
                    
                    OnPropertyChanged("FirmwarePath");

                    m_mainConfig.FirmwareUploadPath = value;

                    m_mainModel.SaveMainConfig();
                }
            }
        }

        public AsyncCommandIfc SelectFirmwareContainerCommand => m_selectFirmwareContainerCommand;
        public AsyncCommandIfc UploadFirmwareCommand => m_uploadFirmwareCommand;

        public String FileNameFirmwareContainer
        {
            get
            {
                return m_filenameFirmwareContainer;
            }

            set
            {
                m_filenameFirmwareContainer = value;

                OnPropertyChanged("FileNameFirmwareContainer");

                // Clearing the container forces the next read of FirmwareContainer to load the
                // newly chosen file, and this starts the reset chain down to the enable flag.
                FirmwareContainer = null;
            }
        }

        public FirmwareContainer FirmwareContainer
        {
            get
            {
                if (m_firmwareContainer == null)
                {
                    // The container is loaded lazily from the current file name; when the read
                    // yields null, an empty container is used instead, so bindings always get an
                    // object.
                    m_firmwareContainer = FirmwareZip.ReadFirmwareContainer(m_filenameFirmwareContainer);

                    if (m_firmwareContainer == null)
                        m_firmwareContainer = new FirmwareContainer();
                }

                return m_firmwareContainer;
            }

            set
            {
                m_firmwareContainer = value;

                OnPropertyChanged("FirmwareContainer");

                // Dropping the package list makes it re-read from the new container on its next
                // access.
                FirmwarePackageColl = null;
            }
        }

        public Collection<FirmwarePackage> FirmwarePackageColl
        {
            get
            {
                if (m_firmwarePackageColl == null)
                {
                    // On first access this takes the container's own collection, which triggers
                    // the container load if it has not happened yet.
                    m_firmwarePackageColl = this.FirmwareContainer.FirmwarePackageColl;
                }

                return m_firmwarePackageColl;
            }

            set
            {
                m_firmwarePackageColl = value;

                OnPropertyChanged("FirmwarePackageColl");

                // A new package list makes the old selection and board choice meaningless, so both
                // are reset, and each reset also clears the enable flag.
                FirmwarePackageSelected = null;

                BoardSelection = BoardSelectionEnum.None;
            }
        }

        public FirmwarePackage FirmwarePackageSelected
        {
            get
            {
                return m_firmwarePackageSelected;
            }

            set
            {
                m_firmwarePackageSelected = value;
                
                OnPropertyChanged("FirmwarePackageSelected");

                // Null here means "recompute on next read"; the getters derive the flags again from
                // the current package, board selection and ports.
                FirmwareUploadEnabled = null;
                ControlBoardEnabled = null;
                DisplayBoardEnabled = null;
                BothBoardEnabled = null;
            }
        }

        public BoardSelectionEnum BoardSelection
        {
            get
            {
                return m_boardSelection;
            }

            set
            {
                m_boardSelection = value;

                OnPropertyChanged("BoardSelection");

                FirmwareUploadEnabled = null;
            }
        }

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
 
        // FirmwareUploadEnabled
        
        public bool? FirmwareUploadEnabled
        {
            get 
            {
                if (m_firmwareUploadEnabled == null)
                {
                    // Example: a package is selected but BoardSelection is None, so the flag is
                    // false; once a board is also chosen, the next recompute gives true.
                    m_firmwareUploadEnabled = (FirmwarePackageSelected != null) && (BoardSelection != BoardSelectionEnum.None);
                }
      
                // The getter never returns null, because a missing value is always computed and
                // cached first.
                return m_firmwareUploadEnabled.Value;
            }
 
            set
            {
                m_firmwareUploadEnabled = value;
                
                OnPropertyChanged("FirmwareUploadEnabled");
            }
        }

        // <-- Enable "Upload Firmware" / "Upload Firmware to ControlBoard" / "Upload Firmware to DisplayBoard" / "Upload Firmware to both Boards" Buttons

        public bool? ControlBoardEnabled
        {
            get 
            {
                if (m_controlBoardEnabled == null)
                {
                    // The port state is queried once and cached; it is only looked up again after
                    // the property is assigned null, as a new package selection does.
                    m_controlBoardEnabled = (FirmwarePackageSelected != null) && (m_mainModel.MctDevice.IsMctPortEnable("Controlboard"));
                }
      
                return m_controlBoardEnabled.Value;
            }
 
            set
            {
                m_controlBoardEnabled = value;
                
                OnPropertyChanged("ControlBoardEnabled");
            }
        }
 
        public bool? DisplayBoardEnabled
        {
            get 
            {
                if (m_displayBoardEnabled == null)
                {
                    m_displayBoardEnabled = (FirmwarePackageSelected != null) && (m_mainModel.MctDevice.IsMctPortEnable("Displayboard"));
                }
      
                return m_displayBoardEnabled.Value;
            }
 
            set 
            {
                m_displayBoardEnabled = value;
                
                OnPropertyChanged("DisplayBoardEnabled");
            }
        }
 
        public bool? BothBoardEnabled
        {
            get 
            {
                if (m_bothBoardEnabled == null)
                {
                    // Needs both ports enabled, in addition to a selected package.
                    m_bothBoardEnabled = (FirmwarePackageSelected != null) && (m_mainModel.MctDevice.IsMctPortEnable("Controlboard")) && (m_mainModel.MctDevice.IsMctPortEnable("Displayboard"));
                }
      
                return m_bothBoardEnabled.Value;
            }
 
            set 
            {
                m_bothBoardEnabled = value;
                
                OnPropertyChanged("BothBoardEnabled");
            }
        }

        // -->

        public bool ActionActive
        {
            // Set to true for the whole run of UploadFirmware and back to false when it ends.
            set
            {
                m_actionActive = value;

                OnPropertyChanged("ActionActive");
            }

            get
            {
                return m_actionActive;
            }
        }

        #endregion The Fuctions ... 

        #region The Commands ...

        private async Task<bool> SelectFirmwareContainer(string path, CancellationToken token = default(CancellationToken))
        {
            // The short delay makes the method yield to its caller first; the remainder resumes on
            // the captured context, the UI thread that shows the dialog.
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(true);

            bool retVal = false;

            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

            // Two filter entries, zip and fwc; the first entry is the default choice.
            dialog.Filter = "ZIP container (*.zip)|*.zip|Binary container (*.fwc)|*.fwc";
            dialog.InitialDirectory = this.FirmwarePath;
            dialog.Title = "Open Firmware Container";
            
            bool? result = dialog.ShowDialog();

            if (result == true)
            {
                // The directory is stored and saved first; setting the file name afterwards starts
                // the reset chain that reloads the container.
                FirmwarePath = Path.GetDirectoryName(dialog.FileName);
                FileNameFirmwareContainer = dialog.FileName;

                retVal = true;
            }

            // Returns false when the dialog is cancelled, and in that case no state is changed.
            return retVal;
        }

        private async Task<bool> UploadFirmware(CancellationToken token = default(CancellationToken))
        {
            await Task.Delay(TimeSpan.FromMilliseconds(1), token).ConfigureAwait(false);

            bool retVal = false;

            ActionActive = true;

            // This needs a selected package. The enable flag only becomes true when a package and
            // a board selection are both set.
            List<FirmwareInfo> fiList = FirmwarePackageSelected.GetFirmwareList(BoardSelection);

            foreach (var port in m_mainModel.MctDevice.Ports)
            {
                // The handler is attached to every port so that Progress follows whichever board
                // is currently uploading.
                port.Value.CommandProgress += new MctPort.CommandProgressEventHandler(FirmwareUploadViewModel_CommandProgress);
            }

            Progress = 0.0f;

            // Both statuses start out true, so a board that gets no file in the list is reported
            // as completed. A later file for the same board overwrites the earlier result.
            bool ccStatus = true;
            bool dbStatus = true;

            foreach (FirmwareInfo fi in fiList)
            {
                // Each file is read from the container by name. When the content is null, the file
                // is skipped and the statuses stay unchanged.
                string content = FirmwareZip.ReadFirmwareContent(m_filenameFirmwareContainer, fi.FileName);

                if (content != null)
                {
                    this.ProgressMessage = string.Format("Uploading File '{0}' (Version {1} {2}, {3} Chars) ...", fi.FileName, fi.Version, fi.Date, content.Length);

                    // The text content is encoded as UTF-8 bytes and wrapped in a stream for the
                    // port upload.
                    byte[] buffer = Encoding.UTF8.GetBytes(content);
                    MemoryStream memoryStream = new MemoryStream(buffer);

                    // The board type string selects the target port. Unknown types are ignored,
                    // and a known type whose port is not enabled marks that board as failed.
                    switch (fi.BoardType)
                    {
                        case "AEQControl2":
                            if (m_mainModel.MctDevice.IsMctPortEnable("Controlboard"))
                                ccStatus = m_mainModel.MctDevice.Ports["Controlboard"].FirmwareUpload(memoryStream);
                            else
                                ccStatus = false;
                            break;

                        case "AEQDisplay2":
                            if (m_mainModel.MctDevice.IsMctPortEnable("Displayboard"))
                                dbStatus = m_mainModel.MctDevice.Ports["Displayboard"].FirmwareUpload(memoryStream);
                            else
                                dbStatus = false;
                            break;
                    }
                }
            }

            // Blocks the running thread for five seconds before the progress handlers are
            // detached.
            Thread.Sleep(5000);

            foreach (var port in m_mainModel.MctDevice.Ports)
            {
                // A new delegate for the same method and target compares equal to the one that was
                // subscribed, so this removes the earlier subscription.
                port.Value.CommandProgress -= new MctPort.CommandProgressEventHandler(FirmwareUploadViewModel_CommandProgress);
            }

            if (ccStatus && dbStatus)
                this.ProgressMessage = "Firmware Upload COMPLETED!";
            else
            {
                // Example: control ok and display failed gives "Firmware Upload ControlBoard
                // COMPLETED and Displayboard FAILDED".
                string ccMessage = ccStatus ? "COMPLETED" : "FAILDED";
                string dbMessage = dbStatus ? "COMPLETED" : "FAILDED";
                this.ProgressMessage = string.Format("Firmware Upload ControlBoard {0} and Displayboard {1}",
                    ccMessage, dbMessage);
            }

            // The method returns true whatever the board results are; success or failure is only
            // reported through ProgressMessage.
            retVal = true;

            ActionActive = false;

            return retVal;
        }

        /// <summary>
        /// The port's integer progress is widened to double, and the setter raises a notification
        /// only when the value changes.
        /// </summary>
        void FirmwareUploadViewModel_CommandProgress(object sender, int progress)
        {
            Progress = progress;
        }
 
        #endregion The Commands ...
    }
}
