/*
 * Backs the main window. It holds one child view model per tab, creates each one on first access
 * and reuses it afterwards, and keeps a set of enable flags for the tabs. All four tabs start
 * enabled. Nothing in this class changes the flags; each flag raises a change notification
 * whenever it is assigned, so a bound tab can be switched on or off.
 */
using Prism.Mvvm;

namespace Custom.WpfApp.Mimeto.ViewModels
{
    public class MainWindowViewModel : BindableBase
    {
        #region Construction and Initialization

        /// <summary>
        /// Child view models stay null until a binding reads the matching property.
        /// </summary>
        private InfoViewModel m_infoViewModel;
        private FirmwareUploadViewModel m_firmwareUploadViewModel;
        private ParameterUploadViewModel m_parameterUploadViewModel;
        private ParameterDownloadViewModel m_parameterDownloadViewModel;

        /// <summary>
        /// All tabs start out enabled.
        /// </summary>
        private bool m_mainWindowTabInfoEnabled = true;
        private bool m_mainWindowTabFirmwareUpLoadEnabled = true;
        private bool m_mainWindowTabParameterUpLoadEnabled = true;
        private bool m_mainWindowTabParameterDownLoadEnabled = true;

        #region CTORs
        
        public MainWindowViewModel()
        {
        }
        
        #endregion CTORs

        #endregion Construction and Initialization

        #region Properties

        public InfoViewModel InfoViewModel
        {
            get
            {
                // Lazy creation delays any child constructor work, such as reading the model
                // singleton and config in the firmware view model, until the first binding asks
                // for it.
                if (m_infoViewModel == null)
                {
                    m_infoViewModel = new InfoViewModel();
                }
                
                return m_infoViewModel;
            }
        }
        
        public FirmwareUploadViewModel FirmwareUploadViewModel
        {
            get
            {
                // Created once, so firmware selection and progress survive switching away from the
                // tab and back.
                if (m_firmwareUploadViewModel == null)
                {
                    m_firmwareUploadViewModel = new FirmwareUploadViewModel();
                }

                return m_firmwareUploadViewModel;
            }
        }

        public ParameterUploadViewModel ParameterUploadViewModel
        {
            get
            {
                if (m_parameterUploadViewModel == null)
                {
                    m_parameterUploadViewModel = new ParameterUploadViewModel();
                }

                return m_parameterUploadViewModel;
            }
        }

        public ParameterDownloadViewModel ParameterDownloadViewModel
        {
            get
            {
                if (m_parameterDownloadViewModel == null)
                {
                    m_parameterDownloadViewModel = new ParameterDownloadViewModel();
                }
 
                return m_parameterDownloadViewModel;
            }
        }
 
        public bool MainWindowTabInfoEnabled
        {
            get
            {
                return m_mainWindowTabInfoEnabled;
            }

            set
            {
                // Unlike the firmware path, this setter raises the notification even when the
                // value has not changed.
                m_mainWindowTabInfoEnabled = value;

                OnPropertyChanged("MainWindowTabInfoEnabled");
            }
        }

        public bool MainWindowTabFirmwareUpLoadEnabled
        {
            get
            {
                return m_mainWindowTabFirmwareUpLoadEnabled;
            }

            set
            {
                m_mainWindowTabFirmwareUpLoadEnabled = value;

                OnPropertyChanged("MainWindowTabFirmwareUpLoadEnabled");
            }
        }

        public bool MainWindowTabParameterUpLoadEnabled
        {
            get
            {
                return m_mainWindowTabParameterUpLoadEnabled;
            }

            set
            {
                m_mainWindowTabParameterUpLoadEnabled = value;

                OnPropertyChanged("MainWindowTabParameterUpLoadEnabled");
            }
        }

        public bool MainWindowTabParameterDownLoadEnabled
        {
            get
            {
                return m_mainWindowTabParameterDownLoadEnabled;
            }

            set
            {
                m_mainWindowTabParameterDownLoadEnabled = value;

                OnPropertyChanged("MainWindowTabParameterDownLoadEnabled");
            }
        }

        #endregion Properties
    }
}
