/*
 * Exposes the list of supported languages and the current language from the localizer service. A
 * new choice is applied to the service, and its culture name is saved into the general
 * configuration so the language is remembered. When the service cannot be resolved, both
 * properties read as null and assignments are ignored.
 */
using System.Collections.Generic;
using System.Globalization;

using Microsoft.Practices.Unity;

using Welvirel.Eaf.Core.Infrastructure.Base;
using Welvirel.Eaf.Core.Infrastructure.Constants;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;

using Custom.Core.Model.Xml;
using Custom.Model.Mimeto;

namespace Custom.WpfApp.Mimeto.ViewModels
{
    public class ShellSettingsFlyoutViewModel: ViewModelBase
    {
        #region Construction and Initialization

        ILocalizerService m_localizerService;
        
        #region CTORs

        public ShellSettingsFlyoutViewModel()
        {
            // Resolves the localizer by its registered service name from the container that the
            // base class provides.
            m_localizerService = (ILocalizerService)Container.Resolve(typeof(ILocalizerService), ServiceNames.LocalizerService);
        }

        #endregion CTORs

        #endregion Construction and Initialization

        #region The properties ... 

        public IList<CultureInfo> SupportedLanguages
        {
            get
            {
                // Returns null, not an empty list, when no localizer is available.
                if (m_localizerService == null)
                    return null;
                else
                    return m_localizerService.SupportedLanguages;
            }
        }

        public CultureInfo SelectedLanguage
        {
            get
            {
                if (m_localizerService == null)
                    return null;
                else
                    return m_localizerService.SelectedLanguage;
            }

            set
            {
                if (m_localizerService != null)
                {
                    // A null value or the language already selected is ignored: there is no
                    // notification and no config save.
                    if ((value != null) && (m_localizerService.SelectedLanguage != value))
                    {
                        m_localizerService.SelectedLanguage = value;

                        OnPropertyChanged("SelectedLanguage");

                        // Save the selected language

                        MainModel mainModel = MainModel.Instance;

                        // The culture's name, for example "de-DE", is what gets stored, and the
                        // configuration is written to disk right away.
                        mainModel.MainConfig.GeneralConfig.Language = value.Name;

                        mainModel.SaveMainConfig();
                    }
                }
            }
        }
        
        #endregion The properties ... 
    }
}
