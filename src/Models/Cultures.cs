using System;
using System.Globalization;
using System.Linq;

namespace DeepL.Models.Localization
{
    public interface ICultures
    {
        bool TryResolveLanguageCode(string languageCode, out CultureInfo culture);
    }

    public class Cultures : ICultures
    {
        /// <summary>
        /// Resolves a code such as "EN" or "de", in any case, to a known neutral culture. Null or
        /// an unknown code gives false.
        /// </summary>
        public bool TryResolveLanguageCode(string languageCode, out CultureInfo culture)
        {
            culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures)
                .FirstOrDefault(c => c.Name != "" && string.Equals(c.Name, languageCode, StringComparison.OrdinalIgnoreCase));
            return culture != null;
        }
    }
}
