using Welvirel.Eaf.Core.Model;
using Welvirel.Eaf.Model;

namespace Custom.Model
{
    /// <summary>
    /// Config information for application. Part of the <see cref="MainConfigBase"/>
    /// </summary>
    public abstract class CustomMainConfigBase : MainConfigBase
    {
        public override void InitDefault()
        {
            base.InitDefault();

            EnvironmentModelBase environment = CustomMainModelBase.Instance.EnvironmentModel;
            // setup logging
            LoggerConfig logconfig = new LoggerConfig
            {
                LogErrors = true,
                LogWarnings = true,
                LogActivities = true,
                LogDebugMessages = true,
                LogPath = System.IO.Path.Combine(environment.ApplicationDataPath, "Logs"),
            };
            GeneralConfig.LoggerConfig = logconfig;
        }
    }

    /// <summary>
    /// Defines core environment variables that can be used through out the application
    /// </summary>
    public abstract class CustomEnvironmentModelBase : EnvironmentModelBase
    {
        /// <summary>
        /// Company name constant value
        /// </summary>
        public const string COMPANY_NAME = "Ralrenia";

        /// <summary>
        /// returns the name of the company
        /// </summary>
        public override string CompanyName
        {
            get { return COMPANY_NAME; }
        }
    }

    /// <summary>
    /// Defines core application data that can be used through out the application.
    /// </summary>
    public abstract class CustomMainModelBase : MainModelBase
    {
        /// <summary>
        /// Content URI for splashscreen imagesource URI.Relative to the main library or executable.
        /// </summary>
        public abstract string ApplicationImageUri { get; }

        /// <summary>
        /// Application name
        /// </summary>
        public abstract string ApplicationName { get; }

        /// <summary>
        /// Application description
        /// </summary>
        public abstract string ApplicationDescription { get; }

        /// <summary>
        /// Application title. Used for titlebar caption
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Enables to retrieve a static instance of this class. Exact type of this instance
        /// depends on the derived type.
        /// </summary>
        public static CustomMainModelBase Instance
        {
            get { return GetInstance<CustomMainModelBase>(); }
        }

        /// <summary>
        /// Initializes this instance
        /// </summary>
        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Mainconfig specific for this application.
        /// </summary>
        public CustomMainConfigBase MainConfig
        {
            get { return base.MainConfig as CustomMainConfigBase; }
        }

        /// <summary>
        /// environment model specific for this application.
        /// </summary>
        public CustomEnvironmentModelBase EnvironmentModel
        {
            get { return base.EnvironmentModel as CustomEnvironmentModelBase; }
        }
    }
}
