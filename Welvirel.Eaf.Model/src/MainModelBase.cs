namespace Welvirel.Eaf.Model
{
    using Welvirel.Eaf.Core.Diagnostics;
    using Welvirel.Eaf.Core.Helpers;
    using Welvirel.Eaf.Core.Model;
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Threading;
    using System.Xml.Serialization;

    /// <summary>
    /// Main-Model Basisklasse
    /// </summary>
    [Logging]
    public abstract class MainModelBase : ModelBase
    {
        /// <summary>Zeitintervall in Milli-Sekunden für Aktualisieren</summary>
        private const double REFRESH_INTERVAL_MS = 100;

        /// <summary>
        /// Main-Model-Instanzvariable für den Zugriff auf das singleton-Objekt aus
        /// verschiedenen Thread-Ebenen der Anwendung: AKTUALISIEREN
        /// </summary>
        private static MainModelBase s_instance;

        /// <summary>
        /// Main-Model-Synronisierungs-Kontext-Instanzvariable für den Zugriff 
        /// auf das Dispatcher-Objekt der WPF-Anwendung aus verschiedenen Thread-Ebenen: AKTUALISIEREN
        /// </summary>
        private static DispatcherSynchronizationContext s_synchronizationContext;

        /// <summary>Haupt-Konfigurations-Dateinamen</summary>
        private string m_mainConfigFilename;

        /// <summary>Haupt-Konfiguration</summary>
        private MainConfigBase m_mainConfig;
        
        /// <summary>Info über die ausführbare Datei</summary>
        private EnvironmentModelBase m_environmentModel;

        /// <summary>Timer für Aktualisierungszyklus</summary>
        private DispatcherTimer m_refreshTimer;

        /// <summary>UTC-Zeit und Datum des aktuellen Zyklus</summary>
        private DateTime m_currentTimeUtc;

        /// <summary>Delegat zum Aktualisieren</summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">args</param>
        public delegate void CurrentTimeChangedHandler(object sender, CurrentTimeEventArgs e);

        /// <summary>Current time changed</summary>
        public event CurrentTimeChangedHandler CurrentTimeChanged;

        /// <summary>Main-Model-Typ-Instanzvariable</summary>
        /// <typeparam name="T">Typ der abstrakten Main-Model-Basisklasse</typeparam>
        /// <returns>Main-Model-Instanz</returns>
        public static T GetInstance<T>() where T : MainModelBase
        {
            return s_instance as T;
        }

        /// <summary>
        /// Setze Main-Model-Instanzvariable
        /// </summary>
        /// <param name="mainModel">MainModel</param>
        public static void SetInstance(MainModelBase mainModel)
        {
            s_instance = mainModel;
        }

        /// <summary>Synchronisation context für diese Main-Instanz regsitrieren</summary>
        /// <param name="synchronizationContext">Synchronisations-Context</param>
        public static void SetSynchronizationContext(SynchronizationContext synchronizationContext)
        {
            s_synchronizationContext = synchronizationContext as DispatcherSynchronizationContext;
        }

        /// <summary>
        /// Main-Model-Instanz zum anderen Zeitpunkt abrufen
        /// </summary>
        public static MainModelBase Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Synchronisation context für diese Main-Instanz holen
        /// </summary>
        public static DispatcherSynchronizationContext SynchronizationContext
        {
            get { return s_synchronizationContext; }
        }

        /// <summary>Haupt-Konfiguration erstellen</summary>
        /// <returns>Haupt-Konfiguration</returns>
        protected abstract MainConfigBase CreateMainConfig();

        /// <summary>Environment-Model erzeugen</summary>
        /// <returns>Environment-Model</returns>
        protected abstract EnvironmentModelBase CreateEnvironmentModel();

        /// <summary>
        /// Haupt-Konfiguration laden
        /// </summary>
        /// <param name="filename">Dateiname</param>
        /// <returns>Haupt-Konfiguration</returns>
        protected abstract MainConfigBase LoadMainConfig(string filename);

        /// <summary>
        /// Konstruktor
        /// </summary>
        public MainModelBase()
        {
        }

        #region Implementations

        /// <summary>
        /// Initialisieren
        /// </summary>
        public virtual void Init()
        {
            if (MainConfig == null)
            {
                throw new Exception(string.Format("Die Konfigurationsdatei '{0}' konnte nicht geladen werden.", MainConfigFilename));
            }

            var environmentModel = EnvironmentModel;
            
            Logger.LoggerConfig = MainConfig.GeneralConfig.LoggerConfig;
            Logger.WriteActivity("Init Model for Executable {0}|{1}|{2}", environmentModel.CompanyName, environmentModel.ExecutableName, this.GetType().FullName);

            m_refreshTimer = new DispatcherTimer();
            m_refreshTimer.Interval = TimeSpan.FromMilliseconds(REFRESH_INTERVAL_MS);
            m_refreshTimer.Tick += RefreshTimer_Tick;
            m_refreshTimer.Start();
        }

        /// <summary>
        /// Haupt-Konfiguration speichern
        /// </summary>
        public void SaveMainConfig()
        {
            SerializationHelper.SerializeToXmlFile(m_mainConfig, MainConfigFilename);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Haupt-Konfiguration-Dateiname
        /// </summary>
        public string MainConfigFilename
        {
            get
            {
                if (string.IsNullOrEmpty(m_mainConfigFilename))
                {
                    var environmentModel = EnvironmentModel;
                    m_mainConfigFilename = Path.Combine(environmentModel.ApplicationDataPath, string.Join(".", "MainConfig", environmentModel.ExecutableName, Environment.MachineName, "xml"));
                }
                return m_mainConfigFilename;
            }
        }

        /// <summary>
        /// Haupt-Konfiguration
        /// </summary>
        public MainConfigBase MainConfig
        {
            get
            {
                if (m_mainConfig == null)
                {
                    m_mainConfig = LoadMainConfig(MainConfigFilename);
                    if (m_mainConfig == null)
                    {
                        m_mainConfig = CreateMainConfig();
                        m_mainConfig.InitDefault();
                    }
                    SaveMainConfig();
                }
                return m_mainConfig;
            }
        }

        /// <summary>
        /// Main-Model-Instanzvariable
        /// </summary>
        public EnvironmentModelBase EnvironmentModel
        {
            get
            {
                if (m_environmentModel == null)
                {
                    m_environmentModel = CreateEnvironmentModel();
                }
                return m_environmentModel;
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Haupt-Konfiguration laden
        /// </summary>
        /// <typeparam name="T">Haupt-Konfiguration-Typ</typeparam>
        /// <param name="filename">Dateiname</param>
        /// <returns>Haupt-Konfiguration</returns>
        protected MainConfigBase LoadMainConfig<T>(string filename) where T : class, IXmlSerializable
        {
            var mainConfig = CreateMainConfig() as T;
            var success = SerializationHelper.DeserializeFromXmlFile(ref mainConfig, filename);
            if (!success)
            {
                return null;
            }
            return mainConfig as MainConfigBase;
        }

        /// <summary>
        /// Haupt-Konfiguration speichern
        /// </summary>
        /// <param name="mainConfig">Haupt-Konfiguration</param>
        /// <param name="filename">Dateinamen</param>
        protected void SaveMainConfig(MainConfigBase mainConfig, string filename)
        {
            SerializationHelper.SerializeToXmlFile(mainConfig, filename);
        }

        #endregion

        /// <summary>
        /// Refresh bei jedem Aktualisierungsintervall
        /// </summary>
        protected virtual void OnRefresh()
        {
        }

        /// <summary>
        /// Sekunde verändert
        /// </summary>
        /// <param name="currentTimeUtc">Aktuelle Zeit in Universaltzeit</param>
        protected virtual void OnSecondChanged(DateTime currentTimeUtc)
        {
            if (CurrentTimeChanged != null)
            {
                CurrentTimeChanged(this, new CurrentTimeEventArgs(currentTimeUtc));
            }
        }

        /// <summary>Verarbeite Timer-Event</summary>
        /// <param name="sender">Timer</param>
        /// <param name="e">Event</param>
        void RefreshTimer_Tick(object sender, EventArgs e)
        {
            m_refreshTimer.IsEnabled = false;
            try
            {
                var now = DateTime.UtcNow;
                if (m_currentTimeUtc.Second != now.Second)
                {
                    OnSecondChanged(now);
                }
                m_currentTimeUtc = now;

                OnRefresh();
            }
            finally
            {
                m_refreshTimer.IsEnabled = true;
            }
        }

        /// <summary>
        /// Current time event arguments
        /// </summary>
        public class CurrentTimeEventArgs : EventArgs
        {
            /// <summary>CurrentTime in Universal time</summary>
            private DateTime m_currentTimeUtc;

            /// <summary>
            /// Konstruktor
            /// </summary>
            /// <param name="currentTimeUtc">Aktuelle Zeit in Universaltzeit</param>
            public CurrentTimeEventArgs(DateTime currentTimeUtc)
            {
                m_currentTimeUtc = currentTimeUtc;
            }

            /// <summary>Current time in Universal time</summary>
            public DateTime CurrentTimeUtc
            {
                get { return m_currentTimeUtc; }
            }

            /// <summary>Current time</summary>
            public DateTime CurrentTime
            {
                get { return m_currentTimeUtc.ToLocalTime(); }
            }
        }
    }
}
