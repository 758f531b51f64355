using System.Globalization;

namespace AbLanguage
{
    /// <summary>
    /// Keeps the UI culture of the application's threads (formats, culture-aware resources) in step
    /// with the selected language.
    /// </summary>
    internal class LocalizedAppInformationHelper
    {
        private CultureInfo _startUICulture;

        /// <summary>
        /// Remembers the UI culture the application started with.
        /// </summary>
        public void Init()
        {
            _startUICulture = CultureInfo.CurrentUICulture;
        }

        /// <summary>
        /// A language name that is no known culture (or none) gives back the culture of the start.
        /// </summary>
        public void SetLocalizedInformationLanguage(string language)
        {
            var culture = _startUICulture;
            if (!string.IsNullOrWhiteSpace(language))
            {
                try
                {
                    culture = CultureInfo.GetCultureInfo(language, true);
                }
                catch (CultureNotFoundException)
                {
                }
            }

            CultureInfo.DefaultThreadCurrentUICulture = culture;
        }
    }
}
