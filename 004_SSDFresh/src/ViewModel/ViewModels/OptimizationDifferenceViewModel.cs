/*
 * Shows one optimisation difference: a translated title holding the difference's date, and one
 * item view model per changed setting. The items share the same language helper, so each of them
 * and this title refresh on a language change.
 */
using AbCommons.ViewModels;
using AbLanguage;
using AbLanguage.Model;
using SSDFresh.Model.Models;
using System.Collections.ObjectModel;

namespace SSDFresh.ViewModel.ViewModels
{
    public class OptimizationDifferenceViewModel : BaseViewModel
    {
        private readonly LanguageHelper _language;
        private readonly OptimizationDifference _optimizationDifference;

        /// <summary>
        /// The translation is a format string whose {0} receives the date in the current culture's
        /// long date pattern ("D").
        /// </summary>
        public string Title => string.Format(AbDefault.AbstractApplication.Language.GetTranslation("SSDFresh.Optimization.Difference.Title"), _optimizationDifference.Date.ToString("D"));

        /// <summary>
        /// Built once in the constructor; later changes to the difference's items are not
        /// reflected.
        /// </summary>
        public ObservableCollection<OptimizationDifferenceItemViewModel> Items { get; internal set; }

        public OptimizationDifferenceViewModel(LanguageHelper language, OptimizationDifference optimizationDifference)
        {
            _language = language;
            _optimizationDifference = optimizationDifference;

            // Only Title depends on the language here; each item view model subscribes for its own
            // Name.
            _language.LanguageChanged += LanguageChanged;

            Items = new ObservableCollection<OptimizationDifferenceItemViewModel>();
            foreach (OptimizationDifferenceItem item in _optimizationDifference.Items)
            {
                Items.Add(new OptimizationDifferenceItemViewModel(_language, item));
            }
        }

        private void LanguageChanged(LanguageMeta newLanguage)
        {
            InvokePropertyChanged(nameof(Title));
        }
    }
}
