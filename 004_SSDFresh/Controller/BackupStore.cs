using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Controller.Optimization;

namespace Controller.BackupItems
{
    /// <summary>
    /// Backups of the optimisation settings, kept in backups.xml in the data directory.
    /// </summary>
    public class BackupStore
    {
        private readonly string _path;
        private readonly OptimizationSettings _settings;

        public BackupStore(string dataDirectory, OptimizationSettings settings)
        {
            _path = Path.Combine(dataDirectory, "backups.xml");
            _settings = settings;
        }

        public IEnumerable<IBackupItem> GetBackupItems()
        {
            return Load();
        }

        /// <summary>
        /// Saves the current value of every setting as a new backup named after its date.
        /// </summary>
        public IBackupItem Create()
        {
            var date = DateTime.Now;
            var item = new BackupItem
            {
                Name = date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                Date = date,
                Values = _settings.GetValues()
            };
            var items = Load();
            items.Add(item);
            XmlFile.Save(_path, items);
            return item;
        }

        /// <summary>
        /// Removes the stored backups with the item's name and date.
        /// </summary>
        public void Delete(IBackupItem item)
        {
            var items = Load();
            items.RemoveAll(x => x.Name == item.Name && x.Date == item.Date);
            XmlFile.Save(_path, items);
        }

        /// <summary>
        /// Writes the backup's values back to Windows.
        /// </summary>
        public void Restore(IBackupItem item)
        {
            var values = ((BackupItem) item).Values;
            _settings.Apply(values, values.Keys);
        }

        private List<BackupItem> Load()
        {
            return XmlFile.Load<List<BackupItem>>(_path) ?? new List<BackupItem>();
        }
    }
}
