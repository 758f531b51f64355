/*
 * Main-window view model that tracks which named view is shown, hosts one dialog at a time over a
 * blurred panel, and reacts to hub messages that switch views, show or close dialogs, and restore
 * or close the application. Drive refreshes from the base class decide whether the introduction
 * view is forced or left, and closing either hides the window to the tray or exits through
 * ExitWithMessages. View names are plain strings compared throughout. DialogVisible and
 * IsMainWindowOpacityShadowed together feed SetBlurEffect, which derives PanelEffect from them.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Helper;
using SSDFresh.Messages;
using SSDFresh.Model;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;
using SSDFresh.Service;

namespace SSDFresh.ViewModel.ViewModels
{
    public class MainWindowViewModel : SSDFreshDriveItemBaseViewModel
    {
        private readonly SettingsViewModel _settingsViewModel;
        private readonly BackupViewModel _backupViewModel;
        private readonly System.Windows.Threading.Dispatcher _dispatcher;

        /// <summary>
        /// The constructor switches this to "IntroductionView" on first start. Every view check
        /// compares these exact strings, so a misspelt name simply matches nothing.
        /// </summary>
        private string _selectedView = "OverviewView";
        private UserControl _dialogView;
        private bool _dialogVisible;
        private Effect _panelEffect;
        /// <summary>
        /// Stays null until the first ShowDialog. CloseDialog does not reset it, so after a close
        /// it still holds the last shown type.
        /// </summary>
        private DialogType? _dialogType;
        private bool _isMainWindowOpacityShadowed;
        private bool _manualOptimizationPerformed;

        public bool DialogVisible
        {
            get { return _dialogVisible; }
            set { SetProperty(ref _dialogVisible, value); }
        }

        public UserControl DialogView
        {
            get { return _dialogView; }
            set { SetProperty(ref _dialogView, value); }
        }

        public Effect PanelEffect
        {
            get { return _panelEffect; }
            set { SetProperty(ref _panelEffect, value); }
        }

        public string SelectedView
        {
            get { return _selectedView; }
            set { SetProperty(ref _selectedView, value); }
        }

        public bool IsDebug => false;

        /// <summary>
        /// Shades the main window with the same blur as an open dialog.
        /// </summary>
        public bool IsMainWindowOpacityShadowed
        {
            get { return _isMainWindowOpacityShadowed; }
            // The value is stored before SetBlurEffect runs, because SetBlurEffect reads the
            // property back.
            set
            {
                SetProperty(ref _isMainWindowOpacityShadowed, value);
                SetBlurEffect();
            }
        }

        /// <summary>
        /// Set once the user switched an optimisation item by hand.
        /// </summary>
        public bool ManualOptimizationPerformed
        {
            get { return _manualOptimizationPerformed; }
            set { SetProperty(ref _manualOptimizationPerformed, value); }
        }

        public OverviewViewModel OverviewViewModel { get; set; }

        public LiveAnalysisViewModel LiveAnalysisViewModel { get; set; }

        public SsdControlService SsdControl => _ssdControlService;

        public System.Windows.Input.ICommand CloseCommand { get; }
        public System.Windows.Input.ICommand MinimizeCommand { get; }
        public System.Windows.Input.ICommand SelectViewCommand { get; }
        public System.Windows.Input.ICommand OpenSettingsCommand { get; }
        public System.Windows.Input.ICommand ToggleApplicationSizeCommand { get; }

        /// <summary>
        /// SelectViewCommand is gated by CanSelectView, while the other relay commands have no
        /// gate.
        /// </summary>
        public MainWindowViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings settings, SettingsViewModel settingsViewModel, BackupViewModel backupViewModel, System.Windows.Threading.Dispatcher dispatcher) : base(log, messageHub, ssdControlService, settings)
        {
            _settingsViewModel = settingsViewModel;
            _backupViewModel = backupViewModel;
            _dispatcher = dispatcher;
            CloseCommand = new RelayCommand(Close);
            MinimizeCommand = new RelayCommand(Minimize);
            SelectViewCommand = new RelayCommand(SelectView, CanSelectView);
            OpenSettingsCommand = new Commands.OpenSettingsCommand(this);
            ToggleApplicationSizeCommand = new Commands.ToggleApplicationSizeCommand();

            if (settings.IsFirstStart)
            {
                SelectedView = "IntroductionView";
            }

            // DialogVisible and the shadow flag are both false here, so this leaves PanelEffect
            // null.
            SetBlurEffect();
            DialogVisible = false;
        }

        protected override void SubscribeToMessages()
        {
            // Hub requests go straight to SelectView and bypass CanSelectView, so they work even
            // during the introduction. ShowDialog marshals to the dispatcher itself, but
            // SelectView and CloseDialog do not.
            _messageHub.Subscribe<Model.Messages.SelectView>(x =>
            {
                SelectView(x.View);
            });
            _messageHub.Subscribe<SSDFresh.Messages.ShowApplication>(ShowApplication);
            _messageHub.Subscribe<Model.Messages.ShowDialog>(ShowDialog);
            _messageHub.Subscribe<Model.Messages.CloseDialog>(CloseDialog);
            _messageHub.Subscribe<Model.Messages.CloseApplication>(CloseApplication);

            base.SubscribeToMessages();
        }

        protected override void UpdateDriveItemViewModels()
        {
            base.UpdateDriveItemViewModels();

            // With zero drives, leave any other view for the "no SSD found" introduction. Both
            // requests go out through the hub, and the SelectView one returns to this class's own
            // handler. The view check stops it from publishing again on every refresh while the
            // introduction is already shown.
            if (DrivesItemViewModels.Count <= 0 && SelectedView != "IntroductionView")
            {
                _messageHub.Publish(new SelectIntroductionView("NoSsdFoundIntroductionControl"));
                _messageHub.Publish(new Model.Messages.SelectView("IntroductionView"));
            }
            // Drives read again (e.g. once WMI was started) leave the "no SSD found" panel; the
            // first start's introduction stays until it is finished.
            else if (DrivesItemViewModels.Count > 0 && SelectedView == "IntroductionView")
            {
                _messageHub.Publish(new SelectIntroductionView(null));
                if (!_appSettings.IsFirstStart)
                {
                    _messageHub.Publish(new Model.Messages.SelectView("OverviewView"));
                }
            }

            // CanSelectView depends on the drive count and SelectedView, which may both have just
            // changed, so WPF is asked to query CanExecute again.
            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Returns true only when WMI is running and at least one drive is listed. If WMI is down,
        /// only a dialog is requested. If there are no drives, the window is brought forward and
        /// the introduction is set directly rather than through the hub.
        /// </summary>
        public bool CheckForSsdDrives()
        {
            if (_ssdControlService.IsWmiServiceNotRunning)
            {
                _messageHub.Publish(new CreateDialog(DialogType.WmiServiceNotRunning));
                return false;
            }

            if (DrivesItemViewModels.Count == 0)
            {
                _messageHub.Publish(new SSDFresh.Messages.ShowApplication(ShowApplicationFlags.Activate));

                SelectedView = "IntroductionView";
                return false;
            }

            return true;
        }

        private bool CanSelectView(object obj)
        {
            // Navigation is disabled while the introduction is shown or no drive exists. It
            // becomes enabled again once UpdateDriveItemViewModels leaves the introduction and
            // requeries.
            return SelectedView != "IntroductionView" && DrivesItemViewModels.Count > 0;
        }

        /// <summary>
        /// The panel is blurred exactly while a dialog is visible or the window is shadowed; callers
        /// must update DialogVisible first.
        /// </summary>
        private void SetBlurEffect()
        {
            // A new box-kernel BlurEffect is created whenever the result is true; otherwise the
            // effect is removed by setting null.
            PanelEffect = DialogVisible || IsMainWindowOpacityShadowed ? new BlurEffect
            {
                KernelType = KernelType.Box
            } : null;
        }

        private void ShowDialog(Model.Messages.ShowDialog obj)
        {
            // A newer dialog replaces the current one rather than queueing, so only a warning
            // records the replacement.
            if (DialogView != null && _dialogType != null)
            {
                _log?.Warn($"Removed current Dialog '{_dialogType}' to show new Dialog '{obj.DialogType}'");
            }

            // Invoke blocks until the UI thread has applied all four assignments. DialogVisible is
            // set before SetBlurEffect, as that method requires.
            _dispatcher.Invoke(() =>
            {
                _dialogType = obj.DialogType;
                DialogView = obj.Dialog;
                DialogVisible = true;
                SetBlurEffect();
            });
        }

        private void CloseApplication(Model.Messages.CloseApplication obj)
        {
            // The window is restored first, because ExitWithMessages may open a dialog in it
            // instead of shutting down.
            _messageHub.Publish(new SSDFresh.Messages.ShowApplication(ShowApplicationFlags.Activate));

            ExitWithMessages();
        }

        private void CloseDialog(Model.Messages.CloseDialog obj)
        {
            // A null type list closes any dialog. Otherwise the dialog closes only when the
            // current type is in the list. Example: a list holding only WmiServiceNotRunning
            // leaves an open CloseAppWatcherWhileActive dialog untouched.
            if (obj.DialogTypes == null || (obj.DialogTypes != null &&
                                            _dialogType != null && obj.DialogTypes.Contains(_dialogType.Value)))
            {
                DialogView = null;
                DialogVisible = false;
                SetBlurEffect();
            }
        }
        
        private void ShowApplication(SSDFresh.Messages.ShowApplication msg)
        {
            var window = System.Windows.Application.Current.MainWindow;

            // Nothing happens if the window is already active.
            if (!window.IsActive)
            {
                // The work runs on a separate thread so that the Sleep below does not block the UI
                // thread. All window changes go back through the dispatcher at Render priority.
                var thread = new Thread(() =>
                {
                    _log?.Info($"Restoring main window...");

                    var flashFlags = FlashWindowFlags.None;

                    // Example: a FlashTaskbar request without Activate ends as Tray |
                    // UntilActivated. A request with Activate and FlashWindow flashes only
                    // Caption, after activating.
                    if (msg.Flags.HasFlag(ShowApplicationFlags.FlashTaskbar))
                    {
                        flashFlags |= FlashWindowFlags.Tray;
                    }

                    if (msg.Flags.HasFlag(ShowApplicationFlags.FlashWindow))
                    {
                        flashFlags |= FlashWindowFlags.Caption;
                    }

                    _dispatcher.Invoke(() =>
                    {
                        window.ShowInTaskbar = true;
                        window.Visibility = System.Windows.Visibility.Visible;
                        window.WindowState = System.Windows.WindowState.Normal;
                    }, System.Windows.Threading.DispatcherPriority.Render);

                    // Keeps the window-showing call and the activate or flash call at least 100 ms
                    // apart.
                    Thread.Sleep(100);

                    _dispatcher.Invoke(() =>
                    {
                        if (msg.Flags.HasFlag(ShowApplicationFlags.MakeTopmost))
                        {
                            window.Topmost = true;
                        }

                        if (msg.Flags.HasFlag(ShowApplicationFlags.Activate))
                        {
                            window.Activate();
                            System.Windows.SystemCommands.RestoreWindow(window);
                        }
                        else
                        {
                            WinApiHelper.Restore(window, false);

                            // UntilActivated is added only when the window was restored without
                            // activation.
                            if (flashFlags != FlashWindowFlags.None)
                            {
                                flashFlags |= FlashWindowFlags.UntilActivated;
                            }
                        }
                        
                        if (flashFlags != FlashWindowFlags.None)
                        {
                            WinApiHelper.Flash(window, flashFlags);
                        }
                    }, System.Windows.Threading.DispatcherPriority.Render);
                });
                thread.Start();
            }
        }

        private void Close(object obj)
        {
            // With no drives the application shuts down at once, skipping both tray hiding and the
            // watcher dialog.
            if (DrivesItemViewModels.Count <= 0)
            {
                _log?.Info($"[CMD] Closing application.");
                System.Windows.Application.Current.Shutdown();

                return;
            }

            if (_settingsViewModel.CloseToTray)
            {
                _log?.Info($"[CMD] Minimizing to tray...");

                // Minimize window
                System.Windows.Application.Current.MainWindow.WindowState =
                    System.Windows.WindowState.Minimized;
                // Minimizing, hiding and removing the window from the taskbar are the three
                // changes that ShowApplication's first dispatcher call reverses.
                System.Windows.Application.Current.MainWindow.Visibility = System.Windows.Visibility.Hidden;
                System.Windows.Application.Current.MainWindow.ShowInTaskbar = false;

                if (_settingsViewModel.NotifyOnCloseToTray)
                {
                    var msg = new ShowNotification("SSDFresh.Notifications.Minimize.Title", "SSDFresh.Notifications.Minimize.Description",
                        NotificationViewModel.NotificationType.OK, NotificationViewModel.NotificationIconType.Heart,
                        NotificationViewModel.NotificationDescriptionTextSize.Small, System.Windows.Visibility.Collapsed,
                         notificationCheckBoxToggleAction: (value) =>
                        {
                            // The checkbox value is inverted, so ticking it stops this
                            // notification on later closes to tray.
                            _settingsViewModel.NotifyOnCloseToTray = !value;
                        }, hideAfterMs: 15000);

                    _messageHub.Publish(msg);
                }
            }
            else
            {
                ExitWithMessages();
            }
        }

        private void ExitWithMessages()
        {
            // While the automatic check is on and its close warning is enabled, a dialog is
            // requested instead of exiting. The dialog's own handling then decides whether the
            // application exits.
            if (_settingsViewModel.IsAutomaticSettingsCheckEnabled && _settingsViewModel.NotifyOnCloseWhileWatcherActive)
            {
                _messageHub.Publish(new CreateDialog(DialogType.CloseAppWatcherWhileActive));
            } 
            else
            {
                _log?.Info($"[CMD] Closing application.");
                ((App)System.Windows.Application.Current).ShowInternalTipScreen();
                // Shutdown follows the tip screen call, so the tip screen is requested before the
                // application ends.
                System.Windows.Application.Current.Shutdown();
            }
        }

        private void Minimize(object obj)
        {
            // The command parameter must be the window itself; any other value is ignored.
            if (obj is System.Windows.Window window)
            {
                System.Windows.SystemCommands.MinimizeWindow(window);
            }
        }
        
        public void OpenSettings()
        {
            SelectView("SettingsView");
        }

        /// <summary>
        /// Because this goes through SelectView, it also publishes SettingChanged.
        /// </summary>
        public void OpenOptimizationView()
        {
            SelectView("OptimizationView");
        }

        /// <summary>
        /// Backs the settings up, enables every optimisation and quicksaves the result, so the
        /// automatic check takes it as the program's own state; SettingChanged refreshes the
        /// optimisation items and the overview's count.
        /// </summary>
        public void OptimizeAutomatically()
        {
            _log?.Info("[CMD] Optimizing all settings...");
            // Through the backup list's own command, so the new backup shows there at once.
            _backupViewModel.CreateBackupItemCommand.Execute(null);
            // The backup command runs first, then EnableAll and Quicksave. SettingChanged is
            // published last, after the quicksave.
            SsdControl.OptimizationSettings.EnableAll();
            SsdControl.OptimizationSettings.Quicksave();
            _messageHub.Publish(new SettingChanged());
        }

        /// <summary>
        /// The overview's one-click optimisation: the same work as from the optimisation view.
        /// </summary>
        public void OptimizeFullyAutomatically()
        {
            OptimizeAutomatically();
        }

        private void SelectView(object obj)
        {
            // A null parameter is ignored, and any non-string value throws at the cast.
            if (obj != null)
            {
                SelectedView = (string) obj;

                if (SelectedView == "OptimizationView")
                {
                    // Every visit to the optimization view publishes SettingChanged, so its items
                    // are refreshed each time, not only after changes.
                    _messageHub.Publish(new SettingChanged());
                }
            }
        }
    }
}
