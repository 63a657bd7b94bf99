/*
 * The languages of the program and the texts of its Properties/Strings resources (those of the
 * entry assembly) in the selected language. Selecting a language sets the UI thread's culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using Welvirel.Eaf.Core.Infrastructure.Interfaces;

namespace Welvirel.Eaf.Core.Infrastructure.Services
{
    public class LocalizerService : ILocalizerService
    {
        private readonly IList<CultureInfo> m_supportedLanguages = new List<CultureInfo> { new CultureInfo("en-US"), new CultureInfo("de-DE") };
        private CultureInfo m_selectedLanguage;
        private ResourceManager m_resourceManager;

        public LocalizerService(string culture)
        {
            SelectedLanguage = new CultureInfo(culture);
        }

        public IList<CultureInfo> SupportedLanguages
        {
            get { return m_supportedLanguages; }
        }

        /// <summary>
        /// Holds the supported language equal to the one set, so the same language is always the
        /// same instance.
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get { return m_selectedLanguage; }
            set
            {
                m_selectedLanguage = m_supportedLanguages.FirstOrDefault(language => language.Equals(value)) ?? value;
                Thread.CurrentThread.CurrentUICulture = m_selectedLanguage;
            }
        }

        public string GetLocalizedString(string key)
        {
            if (m_resourceManager == null)
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                m_resourceManager = new ResourceManager(entryAssembly.GetName().Name + ".Properties.Strings", entryAssembly);
            }
            return m_resourceManager.GetString(key, SelectedLanguage);
        }
    }
}
