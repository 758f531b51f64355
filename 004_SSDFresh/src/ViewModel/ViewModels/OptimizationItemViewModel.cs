using AbCommons.ViewModels;
using Controller.Optimization;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// One optimisation setting of Windows; switching it writes the setting at once.
    /// </summary>
    public class OptimizationItemViewModel : BaseViewModel
    {
        private const string _settingTranslationPrefix = "SSDFresh.Setting.";
        private const string _nameTranslationPostfix = ".Name";

        private readonly OptimizationSetting _setting;
        private bool _isEnabled;
        private bool _showTutorial;

        public string NameKey => _setting.NameKey;

        public string Name => AbDefault.AbstractApplication.Language.GetTranslation(_settingTranslationPrefix + NameKey + _nameTranslationPostfix);

        /// <summary>
        /// The value read from Windows when the item was last switched or read.
        /// </summary>
        public bool isEnabled
        {
            get { return _isEnabled; }
            private set { SetProperty(ref _isEnabled, value); }
        }

        /// <summary>
        /// While set, a click on the item opens the tutorial instead of switching it.
        /// </summary>
        public bool ShowTutorial
        {
            get { return _showTutorial; }
            set { SetProperty(ref _showTutorial, value); }
        }

        public OptimizationItemViewModel(OptimizationSetting setting, bool showTutorial)
        {
            _setting = setting;
            _isEnabled = setting.IsEnabled;
            _showTutorial = showTutorial;

            AbDefault.AbstractApplication.Language.LanguageChanged += newLanguage => InvokePropertyChanged(nameof(Name));
        }

        public void turnOn()
        {
            _setting.SetEnabled(true);
            Read();
        }

        public void turnOff()
        {
            _setting.SetEnabled(false);
            Read();
        }

        /// <summary>
        /// Reads the setting's value from Windows again.
        /// </summary>
        public void Read()
        {
            isEnabled = _setting.IsEnabled;
        }
    }
}
