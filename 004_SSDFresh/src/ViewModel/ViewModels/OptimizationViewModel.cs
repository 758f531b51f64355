/*
 * Holds one item per optimisation setting of SsdControlService and sends the user's commands to
 * that service: quicksave, restore of the quicksave, restore of the newest backup, and a new
 * backup made through BackupViewModel. Each restore here publishes SettingChanged, and the
 * subscription to that message re-reads every item, so the view follows the change. A
 * DispatcherTimer started in the constructor calls CheckSettings every 30 seconds on the GUI
 * thread. CheckSettings reads the enabled flag from SettingsViewModel, and _reportedDifference
 * carries the last report from one tick to the next so a difference is not reported again.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using AbLog.Commons.Interfaces;
using AbNotification.Notification;
using Easy.MessageHub;
using SSDFresh.Model.Messages;
using SSDFresh.Model.Models;
using SSDFresh.Service;
using SSDFresh.View.Controls;
using SSDFresh.View.Windows;
using SSDFresh.ViewModel.Commands;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The optimisation items, their quicksave and backups, and the automatic check that finds
    /// settings changed behind the program's back (against the quicksave).
    /// </summary>
    public class OptimizationViewModel : SSDFreshBaseViewModel
    {
        private readonly SsdControlService _ssdControlService;
        /// <summary>
        /// Read on every tick, so turning the automatic check off takes effect at the next tick
        /// without stopping the timer.
        /// </summary>
        private readonly SettingsViewModel _settingsViewModel;
        /// <summary>
        /// Only SaveAllSettings uses it.
        /// </summary>
        private readonly BackupViewModel _backupViewModel;
        /// <summary>
        /// CheckSettings returns early rather than stopping this timer, so it keeps ticking while
        /// the check is disabled.
        /// </summary>
        private readonly DispatcherTimer _settingsCheckTimer;

        private bool _isTutorialViewVisible;
        /// <summary>
        /// ShowSettingsChangedWindow sets these two back to main grid visible and OK grid
        /// collapsed, so each new window opens on its main grid.
        /// </summary>
        private Visibility _visibilityOfSettingsCheckMainGrid = Visibility.Visible;
        private Visibility _visibilityOfOkGrid = Visibility.Collapsed;
        /// <summary>
        /// Replaced by a new instance each time a difference is shown in the window.
        /// </summary>
        private OptimizationDifferenceViewModel _optimizationDifferenceViewModel;
        // The difference last reported, as "NameKey=NewValue;..."; empty while nothing differs.
        private string _reportedDifference = string.Empty;

        public MainWindowViewModel MainViewModel { get; set; }

        /// <summary>
        /// Built once in the constructor, in the order of OptimizationSettings.Items;
        /// ShowSettingsNotification picks from it by NameKey.
        /// </summary>
        public ObservableCollection<OptimizationItemViewModel> Items { get; }

        public bool IsTutorialViewVisible
        {
            get { return _isTutorialViewVisible; }
            set { SetProperty(ref _isTutorialViewVisible, value); }
        }

        /// <summary>
        /// The window the automatic check opened last.
        /// </summary>
        public SettingsChangedWindow SettingsChangedWindow { get; set; }

        public OptimizationDifferenceViewModel OptimizationDifferenceViewModel
        {
            get { return _optimizationDifferenceViewModel; }
            set { SetProperty(ref _optimizationDifferenceViewModel, value); }
        }

        public Visibility VisibilityOfSettingsCheckMainGrid
        {
            get { return _visibilityOfSettingsCheckMainGrid; }
            set { SetProperty(ref _visibilityOfSettingsCheckMainGrid, value); }
        }

        public Visibility VisibilityOfOkGrid
        {
            get { return _visibilityOfOkGrid; }
            set { SetProperty(ref _visibilityOfOkGrid, value); }
        }

        public ICommand ItemClickedCommand { get; }
        public ICommand ShowTutorialViewCommand { get; }
        public ICommand CloseTutorialViewCommand { get; }
        public ICommand OpenOptimizationViewCommand { get; }
        public ICommand OptimizeAutomaticallyCommand { get; }
        public ICommand RestoreAllQuicksaveSettingsCommand { get; }
        public ICommand RestoreAllSettingsCommand { get; }
        public ICommand SaveAllSettingsCommand { get; }

        public OptimizationViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, SettingsViewModel settingsViewModel, BackupViewModel backupViewModel)
            : base(log, messageHub)
        {
            _ssdControlService = ssdControlService;
            _settingsViewModel = settingsViewModel;
            _backupViewModel = backupViewModel;

            // Until the tutorial has been shown once, a click on an item opens it.
            Items = new ObservableCollection<OptimizationItemViewModel>(
                _ssdControlService.OptimizationSettings.Items.Select(x => new OptimizationItemViewModel(x, true)));

            ItemClickedCommand = new ItemClickedCommand(this);
            ShowTutorialViewCommand = new ShowTutorialViewCommand(this);
            CloseTutorialViewCommand = new CloseTutorialViewCommand(this);
            OpenOptimizationViewCommand = new OpenOptimizationViewCommand(this);
            OptimizeAutomaticallyCommand = new OptimizeAutomaticallyCommand(this);
            RestoreAllQuicksaveSettingsCommand = new RestoreAllQuicksaveSettingsCommand(this);
            RestoreAllSettingsCommand = new RestoreAllSettingsCommand(this);
            SaveAllSettingsCommand = new SaveAllSettingsCommand(this);

            // A DispatcherTimer waits one interval before its first Tick, so the first check runs
            // 30 seconds after construction.
            _settingsCheckTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(30) };
            _settingsCheckTimer.Tick += CheckSettings;
            _settingsCheckTimer.Start();
        }

        /// <summary>
        /// These handlers also run for messages this class publishes itself, so each restore here
        /// ends with ReadItems refreshing all items.
        /// </summary>
        protected override void SubscribeToMessages()
        {
            _messageHub.Subscribe<SettingChanged>(_ => ReadItems());
            _messageHub.Subscribe<RevertOptimizationSettings>(RevertOptimizationSettings);

            base.SubscribeToMessages();
        }

        /// <summary>
        /// Clearing ShowTutorial on every item is what ends the first-click tutorial;
        /// CloseTutorialView does not set it back.
        /// </summary>
        public void ShowTutorialView()
        {
            IsTutorialViewVisible = true;
            foreach (var item in Items)
            {
                item.ShowTutorial = false;
            }
        }

        public void CloseTutorialView()
        {
            IsTutorialViewVisible = false;
        }

        /// <summary>
        /// Publishes nothing, because the settings themselves do not change.
        /// </summary>
        public void QuicksaveCurrentSettings()
        {
            _ssdControlService.OptimizationSettings.Quicksave();
        }

        public void RestoreAllQuicksaveSettings()
        {
            _log?.Info("[CMD] Restoring the quicksaved settings.");
            _ssdControlService.OptimizationSettings.RestoreQuicksave();
            _messageHub.Publish(new SettingChanged());
        }

        /// <summary>
        /// Restores the newest backup; without a backup the settings stay as they are.
        /// </summary>
        public void RestoreAllSettings()
        {
            // Newest by Date. OrderByDescending keeps store order among equal dates, so the first
            // of those wins, and an empty store gives null.
            var backupItem = _ssdControlService.BackupStore.GetBackupItems().OrderByDescending(x => x.Date).FirstOrDefault();
            if (backupItem != null)
            {
                _log?.Info($"[CMD] Restoring backup '{backupItem.Name}'.");
                _ssdControlService.BackupStore.Restore(backupItem);
            }

            // Published even when no backup existed, so the items are re-read either way.
            _messageHub.Publish(new SettingChanged());
        }

        public void SaveAllSettings()
        {
            _log?.Info("[CMD] Saving the settings as a backup.");
            // Through the backup list's own command, so the new backup shows there at once.
            _backupViewModel.CreateBackupItemCommand.Execute(null);
        }

        private void ReadItems()
        {
            foreach (var item in Items)
            {
                item.Read();
            }
        }

        /// <summary>
        /// Only the settings named by the message's items are passed to Restore, matched by their
        /// NameKey.
        /// </summary>
        private void RevertOptimizationSettings(RevertOptimizationSettings msg)
        {
            _ssdControlService.OptimizationSettings.Restore(msg.Items.Select(x => x.NameKey).ToList());
            _messageHub.Publish(new SettingChanged());
        }

        /// <summary>
        /// While the automatic check is enabled, each difference from the quicksave is reported
        /// once: in the settings-changed window while the main window is visible, otherwise as a
        /// notification.
        /// </summary>
        private void CheckSettings(object sender, EventArgs e)
        {
            // Returning here leaves _reportedDifference as it was. A difference that arose while
            // the check was off is therefore reported at the first tick after it is enabled, if it
            // differs from the last report.
            if (!_settingsViewModel.IsAutomaticSettingsCheckEnabled)
            {
                return;
            }

            var difference = _ssdControlService.OptimizationSettings.GetDifference();
            // Example: changes to keys A (new value 1) and B (new value 0) give "A=1;B=0", and no
            // change gives "". The order follows difference.Items, so the same changes listed in a
            // different order count as a new report.
            var reportedDifference = string.Join(";", difference.Items.Select(x => x.NameKey + "=" + x.NewValue));
            if (reportedDifference == _reportedDifference)
            {
                return;
            }

            // Stored before the count check. When the settings match again, "" is stored, and the
            // same difference is reported again if it comes back later.
            _reportedDifference = reportedDifference;
            if (difference.Items.Count == 0)
            {
                return;
            }

            _log?.Info($"Optimization settings changed: {reportedDifference}");
            // Makes the items and the overview count re-read the settings that changed.
            _messageHub.Publish(new SettingChanged());

            // While the main window is hidden, for example after closing to the tray, the report
            // goes out as a notification.
            if (Application.Current.MainWindow.IsVisible)
            {
                ShowSettingsChangedWindow(difference);
            }
            else
            {
                ShowSettingsNotification(difference);
            }
        }

        private void ShowSettingsChangedWindow(OptimizationDifference difference)
        {
            // Closes the previous window, so at most one window from the automatic check stays
            // open.
            SettingsChangedWindow?.Close();

            OptimizationDifferenceViewModel = new OptimizationDifferenceViewModel(AbDefault.AbstractApplication.Language, difference);
            VisibilityOfSettingsCheckMainGrid = Visibility.Visible;
            VisibilityOfOkGrid = Visibility.Collapsed;

            // With this view model as DataContext, the window binds to
            // OptimizationDifferenceViewModel and to the two grid visibilities set just above.
            SettingsChangedWindow = new SettingsChangedWindow { DataContext = this, Owner = Application.Current.MainWindow };
            SettingsChangedWindow.Show();
        }

        private void ShowSettingsNotification(OptimizationDifference difference)
        {
            // Where is deferred, so this filter runs again each time the notification's view model
            // enumerates it.
            var items = Items.Where(x => difference.Items.Any(d => d.NameKey == x.NameKey));
            var viewModel = new OptimizationSettingsNotificationViewModel(_log, _messageHub, items);
            // The title comes from an OptimizationDifferenceViewModel built only for it, so the
            // notification and the window word the title alike.
            var notification = new OptimizationSettingsNotificationControl
            {
                DataContext = viewModel,
                Title = new OptimizationDifferenceViewModel(AbDefault.AbstractApplication.Language, difference).Title
            };
            // Closing from the notification's view model goes through NotificationHost, which also
            // showed the notification.
            viewModel.CloseHandler += () => NotificationHost.Close(notification);

            NotificationHost.Show(notification, viewModel.NotificationDuration);
        }
    }
}
