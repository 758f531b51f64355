/*
 * Backs the notification that lists detected optimisation changes. It offers three commands:
 * close, jump to the optimisation view, and undo the changes. Each command logs the user's choice,
 * publishes any needed hub messages and then raises CloseHandler. The window hosting the
 * notification is expected to close itself from that event.
 */
using AbCommons.Commands;
using AbCommons.ViewModels;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model.Messages;
using SSDFresh.Messages;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SSDFresh.ViewModel.ViewModels
{
    public class OptimizationSettingsNotificationViewModel : BaseViewModel
    {
        #region Properties
        public delegate void NotificationCloseEventHandler();
        /// <summary>
        /// Raised by all three commands after their own work, so subscribers can close the
        /// notification.
        /// </summary>
        public event NotificationCloseEventHandler CloseHandler;

        public ObservableCollection<OptimizationItemViewModel> Items { get; }
        /// <summary>
        /// The duration is in milliseconds: 15000 ms is 15 seconds.
        /// </summary>
        public int NotificationDuration => _defaultNotificationDuration;

        public ICommand CloseCommand { get; }
        public ICommand GoToOptimizationViewCommand { get; }
        public ICommand UndoCommand { get; }

        private const int _defaultNotificationDuration = 15000;

        private readonly IAbLog _log;
        private readonly IMessageHub _messageHub;

        #endregion
        public OptimizationSettingsNotificationViewModel(IAbLog log, IMessageHub messageHub, IEnumerable<OptimizationItemViewModel> items)
        {
            _log = log;
            _messageHub = messageHub;

            // The items are copied into a new collection, so later changes to the passed sequence
            // do not reach the notification.
            Items = new ObservableCollection<OptimizationItemViewModel>(items);

            CloseCommand = new RelayCommand(o =>
            {
                _log?.Info("[CMD] User closed notification.");
                CloseHandler?.Invoke();
            });

            GoToOptimizationViewCommand = new RelayCommand(o =>
            {
                _log?.Info("[CMD] User chose to navigate to Optimization View.");
                // The view is selected before the application is shown, so the window opens on the
                // optimisation view.
                _messageHub.Publish(new SelectView("OptimizationView"));
                _messageHub.Publish(new ShowApplication(ShowApplicationFlags.Activate));
                CloseHandler?.Invoke();
            });

            UndoCommand = new RelayCommand(o =>
            {
                _log?.Info("[CMD] User chose to undo detected changes.");
                // Sends the same items the notification lists, so the undo covers exactly what the
                // user saw.
                _messageHub.Publish(new RevertOptimizationSettings(Items));
                CloseHandler?.Invoke();
            });
        }
    }
}
