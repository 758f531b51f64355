/*
 * Lists backups for the selected-drive views and lets the user create, delete and restore them.
 * Items load once from the control service into an observable collection. A CollectionViewSource
 * over that collection supplies the sorted view that bindings use. Create and delete change both
 * the backup store and the collection. Restore writes settings back, then tells the rest of the
 * app through a Quicksave and a SettingChanged message.
 */
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Messages;
using SSDFresh.Model.Models;
using SSDFresh.Service;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;

namespace SSDFresh.ViewModel.ViewModels
{
    public class BackupViewModel : SSDFreshDriveItemBaseViewModel
    {
        /// <summary>
        /// Assigned only in LoadBackupItems. SortedBackupItemViewModels reads its View, so the
        /// loader must run before anything binds.
        /// </summary>
        private CollectionViewSource _sortedBackupItemViewModels;
        private readonly ObservableCollection<BackupItemViewModel> _backupItemViewModels = new ObservableCollection<BackupItemViewModel>();

        public ICommand CreateBackupItemCommand { get; }
        public ICommand DeleteBackupItemCommand { get; }
        public ICommand RestoreBackupItemCommand { get; }

        /// <summary>
        /// The backups sorted by their Date, newest first.
        /// </summary>
        public ICollectionView SortedBackupItemViewModels => _sortedBackupItemViewModels.View;

        public BackupViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService,  AppSettings appSettings)
            : base(log, messageHub, ssdControlService, appSettings)
        {
            CreateBackupItemCommand = new RelayCommand(CreateBackupItem);
            DeleteBackupItemCommand = new RelayCommand(DeleteBackupItem);
            RestoreBackupItemCommand = new RelayCommand(RestoreBackupItem);

            // Runs after the drive list has been filled by the base constructor.
            LoadBackupItems();
        }

        private void LoadBackupItems()
        {
            foreach(var backupItem in _ssdControlService.GetBackupItems())
            {
                _backupItemViewModels.Add(new BackupItemViewModel(_log, backupItem));
            }

            _sortedBackupItemViewModels = new CollectionViewSource { Source = _backupItemViewModels };
            // The name string must match BackupItemViewModel.Date. The view keeps this order as
            // items are added to or removed from the source collection.
            _sortedBackupItemViewModels.SortDescriptions.Add(new SortDescription("Date", ListSortDirection.Descending));
        }

        private void CreateBackupItem(object obj)
        {
            // Creates the backup through the store first and adds the returned item; the sorted
            // view then places it by date.
            _backupItemViewModels.Add(new BackupItemViewModel(_log, _ssdControlService.BackupStore.Create()));
        }

        /// <summary>
        /// The parameter is the BackupItemViewModel of the row.
        /// </summary>
        private void DeleteBackupItem(object obj)
        {
            // The command parameter must be a BackupItemViewModel.
            var backupItemViewModel = (BackupItemViewModel)obj;
            _ssdControlService.BackupStore.Delete(backupItemViewModel.BackupItem);
            // Removed from the list only after the store delete returns, so a failing delete
            // leaves the row visible.
            _backupItemViewModels.Remove(backupItemViewModel);
        }

        private void RestoreBackupItem(object obj)
        {
            // Restores from the wrapped backup item of the row passed as the command parameter.
            _ssdControlService.BackupStore.Restore(((BackupItemViewModel)obj).BackupItem);
            // The restore is the program's own change, so the automatic check takes it as known.
            _ssdControlService.OptimizationSettings.Quicksave();
            // The optimisation view re-reads the settings the backup wrote back.
            _messageHub.Publish(new SettingChanged());
        }
    }
}
