/*
 * Read-only name and date that BackupStore uses to identify a backup.
 */
using System;

namespace Controller.BackupItems
{
    public interface IBackupItem
    {
        string Name { get; }

        DateTime Date { get; }
    }
}
