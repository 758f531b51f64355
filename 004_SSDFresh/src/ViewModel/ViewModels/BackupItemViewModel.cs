/*
 * Read-only wrapper exposing a backup item's name and date for binding.
 */
using System;
using AbCommons.ViewModels;
using AbLog.Commons.Interfaces;
using Controller.BackupItems;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// Wraps one backup item for display.
    /// </summary>
    public class BackupItemViewModel : BaseViewModel
    {
        private readonly IAbLog _log;
        private readonly IBackupItem _backupItem;

        public string Name => _backupItem.Name;
        public DateTime Date => _backupItem.Date;
        /// <summary>
        /// Internal so the backup view model can pass the wrapped item back to the backup store for
        /// delete and restore.
        /// </summary>
        internal IBackupItem BackupItem => _backupItem;

        public BackupItemViewModel(IAbLog log, IBackupItem backupItem)
        {
            _log = log;
            _backupItem = backupItem;
        }
    }
}
