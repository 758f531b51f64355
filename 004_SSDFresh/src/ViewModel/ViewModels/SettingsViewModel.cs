/*
 * Exposes the application settings as bindable properties. Each setter writes to the shared
 * AppSettings, saves it, and raises PropertyChanged for itself through Save. OptimizationViewModel
 * reads IsAutomaticSettingsCheckEnabled on each timer tick, so a change here applies from its next
 * check. Languages and SelectedLanguage pass through to LanguageHelper.Instance, and Drives passes
 * through to SsdControlService.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AbLanguage;
using AbLanguage.Model;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Service;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The user's settings; each change is saved to the settings file at once.
    /// </summary>
    public class SettingsViewModel : SSDFreshBaseViewModel
    {
        private readonly AppSettings _appSettings;
        private readonly SsdControlService _ssdControlService;

        public bool CloseToTray
        {
            get { return _appSettings.CloseToTray; }
            set { _appSettings.CloseToTray = value; Save(); }
        }

        public bool NotifyOnCloseToTray
        {
            get { return _appSettings.NotifyOnCloseToTray; }
            set { _appSettings.NotifyOnCloseToTray = value; Save(); }
        }

        public bool IsAutomaticSettingsCheckEnabled
        {
            get { return _appSettings.IsAutomaticSettingsCheckEnabled; }
            set { _appSettings.IsAutomaticSettingsCheckEnabled = value; Save(); }
        }

        public bool NotifyOnCloseWhileWatcherActive
        {
            get { return _appSettings.NotifyOnCloseWhileWatcherActive; }
            set { _appSettings.NotifyOnCloseWhileWatcherActive = value; Save(); }
        }

        public bool ShowFahrenheit
        {
            get { return _appSettings.ShowFahrenheit; }
            set { _appSettings.ShowFahrenheit = value; Save(); }
        }

        /// <summary>
        /// Every SSD found, ignored ones included, so that a drive can be taken back through IsSsd.
        /// </summary>
        public IEnumerable<DriveItemViewModel> Drives => _ssdControlService.DriveItemViewModels;

        public List<LanguageMeta> Languages => LanguageHelper.Instance.Languages;

        public LanguageMeta SelectedLanguage
        {
            get { return LanguageHelper.Instance.SelectedLanguage; }
            // The result of SetLanguage is discarded, and no PropertyChanged is raised here; the
            // binding refreshes when LanguageHelper raises LanguageChanged, which the constructor
            // hooks.
            set { _ = LanguageHelper.Instance.SetLanguage(value); }
        }

        public SettingsViewModel(IAbLog log, IMessageHub messageHub, AppSettings appSettings, SsdControlService ssdControlService)
            : base(log, messageHub)
        {
            _appSettings = appSettings;
            _ssdControlService = ssdControlService;
            // Fires for every language change, whether it came through this setter or any other
            // route.
            LanguageHelper.Instance.LanguageChanged += _ => InvokePropertyChanged(nameof(SelectedLanguage));
        }

        /// <summary>
        /// CallerMemberName fills in the calling property, so the CloseToTray setter raises
        /// PropertyChanged("CloseToTray"). The file is saved before the notification goes out.
        /// </summary>
        private void Save([CallerMemberName] string propertyName = null)
        {
            _appSettings.Save();
            InvokePropertyChanged(propertyName);
        }
    }
}
