/*
 * Chooses the program language from the supported ones and reads texts by key in that language.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Welvirel.Eaf.Core.Infrastructure.Interfaces
{
    public interface ILocalizerService
    {
        IList<CultureInfo> SupportedLanguages { get; }

        CultureInfo SelectedLanguage { get; set; }

        string GetLocalizedString(string key);
    }
}
