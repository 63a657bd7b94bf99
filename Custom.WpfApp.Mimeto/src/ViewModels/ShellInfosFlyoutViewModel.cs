/*
 * Shows the running application's version and build date as text. The values are taken once, from
 * the entry assembly information in the model, when the view model is created.
 */
using System;

using Welvirel.Eaf.Core.Infrastructure.Base;
using Welvirel.Eaf.Core.Model;

using Custom.Model.Mimeto;

namespace Custom.WpfApp.Mimeto.ViewModels
{
    public class ShellInfosFlyoutViewModel: ViewModelBase
    {
        VersionInfo m_versionInfo;

        #region CTORs

        public ShellInfosFlyoutViewModel()
            : base()
        {
            m_versionInfo = MainModel.Instance.EnvironmentModel.EntryAssemblyVersion;
        }

        #endregion CTORs

        #region The Functions ... 

        public string Version
        {
            get
            {
                return m_versionInfo.Version.ToString();
            }
        }

        public string VersionDate
        {
            get
            {
                // Example: a date of 5 March 2024, 14:07 is shown as "05.03.2024 14:07".
                return m_versionInfo.VersionDate.ToString("dd.MM.yyyy HH:mm");
            }
        }

        #endregion The Functions ... 
    }
}
