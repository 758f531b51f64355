/*
 * Shows one changed setting of an optimisation difference as a translated name and its new on/off
 * value. It raises Name again whenever the injected language helper reports a language change.
 */
using AbCommons.ViewModels;
using AbLanguage;
using AbLanguage.Model;
using SSDFresh.Model.Models;

namespace SSDFresh.ViewModel.ViewModels
{
    public class OptimizationDifferenceItemViewModel : BaseViewModel
    {
        private const string _settingTranslationPrefix = "SSDFresh.Setting.";
        private const string _nameTranslationPostfix = ".Name";

        private readonly LanguageHelper _language;
        private readonly OptimizationDifferenceItem _optimizationDifferenceItem;

        /// <summary>
        /// Builds the key as prefix + NameKey + ".Name". For example, NameKey "Foo" looks up
        /// "SSDFresh.Setting.Foo.Name". The lookup goes through the application-wide language,
        /// while change events come from the injected helper.
        /// </summary>
        public string Name => AbDefault.AbstractApplication.Language.GetTranslation(_settingTranslationPrefix + _optimizationDifferenceItem.NameKey + _nameTranslationPostfix);
        public bool Value => _optimizationDifferenceItem.NewValue;

        public OptimizationDifferenceItemViewModel(LanguageHelper language, OptimizationDifferenceItem optimizationDifferenceItem)
        {
            _language = language;
            _optimizationDifferenceItem = optimizationDifferenceItem;

            // Bindings re-read Name after each language switch.
            _language.LanguageChanged += LanguageChanged;
        }

        private void LanguageChanged(LanguageMeta newLanguage)
        {
            InvokePropertyChanged(nameof(Name));
        }
    }
}
