/*
 * Finds the machine's solid state drives through WMI and fills one drive view model for each, with
 * identity, partitions, space and S.M.A.R.T. data. DriveItemViewModels builds the list the first
 * time it is read while the WMI service runs, then keeps it cached. A one-minute timer refreshes
 * the S.M.A.R.T. attributes, temperature and life of the cached drives. Ignoring a drive changes
 * and saves AppSettings and publishes UpdateDriveItemViewModels. Optimisation settings and backups
 * live in the directory of the settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Threading;
using AbLog.Commons.Interfaces;
using Check;
using Controller.BackupItems;
using Controller.Optimization;
using Controller.SmartData;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;
using SSDFresh.ViewModel.ViewModels;

namespace SSDFresh.Service
{
    /// <summary>
    /// The SSDs of this machine as Windows reports them through WMI, with the optimisation
    /// settings and their backups. The drives' S.M.A.R.T. data is read again every minute.
    /// </summary>
    public class SsdControlService
    {
        /// <summary>
        /// Divisor for capacity and space, 1024³ bytes. Example: a 500 107 862 016-byte disk reads
        /// as about 465.76.
        /// </summary>
        private const long _bytesPerGByte = 1024L * 1024 * 1024;

        private readonly IAbLog _log;
        private readonly IMessageHub _messageHub;
        private readonly AppSettings _appSettings;
        private readonly DriveItemViewModel.Factory _driveItemViewModelFactory;
        private readonly DispatcherTimer _smartDataTimer;
        /// <summary>
        /// Stays null until it is first read with WMI running; this class never clears or re-reads
        /// it once it is set.
        /// </summary>
        private List<DriveItemViewModel> _driveItemViewModels;

        public OptimizationSettings OptimizationSettings { get; }
        public BackupStore BackupStore { get; }
        public int NumOptimized => OptimizationSettings.NumOptimized;

        /// <summary>
        /// Checks the service each time it is read. DriveItemViewModels asks only while the list is
        /// still null.
        /// </summary>
        public bool IsWmiServiceNotRunning => !new ServiceChecker().IsWmiStarted();

        /// <summary>
        /// Read on first use once WMI runs; while it does not, there are no drives.
        /// </summary>
        public IEnumerable<DriveItemViewModel> DriveItemViewModels
        {
            get
            {
                // While WMI is down the list stays null, so a later read, after the service has
                // started, builds it.
                if (_driveItemViewModels == null && !IsWmiServiceNotRunning)
                {
                    _driveItemViewModels = ReadDrives();
                }

                return _driveItemViewModels ?? Enumerable.Empty<DriveItemViewModel>();
            }
        }

        public SsdControlService(IAbLog log, IMessageHub messageHub, AppSettings appSettings, DriveItemViewModel.Factory driveItemViewModelFactory)
        {
            _log = log;
            _messageHub = messageHub;
            _appSettings = appSettings;
            _driveItemViewModelFactory = driveItemViewModelFactory;

            // The backup store takes the optimisation settings, so those have to be created first;
            // both use the settings file's directory.
            var dataDirectory = Path.GetDirectoryName(AppSettings.DefaultPath);
            OptimizationSettings = new OptimizationSettings(dataDirectory);
            BackupStore = new BackupStore(dataDirectory, OptimizationSettings);

            _messageHub.Subscribe<IgnoreDrive>(IgnoreDrive);

            // Until the drive list is first read, each tick finds no drives and does nothing. The
            // timer ticks on the thread that created it, so the view models are updated there.
            _smartDataTimer = new DispatcherTimer { Interval = TimeSpan.FromMinutes(1) };
            _smartDataTimer.Tick += (sender, e) =>
            {
                // Only the drives the program shows (IsSsd: not ignored), so an ignored drive raises
                // no notification; without one, WMI is not asked.
                var shownDrives = (_driveItemViewModels ?? Enumerable.Empty<DriveItemViewModel>()).Where(d => d.IsSsd).ToList();
                // A single table read per tick is shared by all shown drives.
                var failurePredictTable = shownDrives.Count > 0 ? ReadFailurePredictTable() : null;
                foreach (var driveItemViewModel in shownDrives)
                {
                    ReadSmartData(driveItemViewModel, failurePredictTable);
                }
            };
            _smartDataTimer.Start();
        }

        public IEnumerable<IBackupItem> GetBackupItems()
        {
            return BackupStore.GetBackupItems();
        }

        private void IgnoreDrive(IgnoreDrive msg)
        {
            // When SetIgnored returns false, nothing is saved and no update is published.
            if (_appSettings.SetIgnored(msg.Device, msg.Ignore))
            {
                _appSettings.Save();
                _messageHub.Publish(new UpdateDriveItemViewModels(UpdateDrivesOrigin.IgnoredDrives));
            }
        }

        private List<DriveItemViewModel> ReadDrives()
        {
            var driveItemViewModels = new List<DriveItemViewModel>();
            // Read once and shared by every SSD found below.
            var failurePredictTable = ReadFailurePredictTable();

            // MediaType 4 marks a solid state drive; DeviceId is the disk's index.
            var ssdIndexes = Query(@"root\Microsoft\Windows\Storage", "SELECT DeviceId FROM MSFT_PhysicalDisk WHERE MediaType = 4")
                .Select(disk => disk["DeviceId"].ToString()).ToList();

            foreach (var disk in Query(@"root\cimv2", "SELECT * FROM Win32_DiskDrive"))
            {
                // Win32_DiskDrive.Index is matched as text against the DeviceId strings from
                // MSFT_PhysicalDisk, so only disks listed there as SSDs get a view model.
                if (!ssdIndexes.Contains(disk["Index"].ToString()))
                {
                    continue;
                }

                // The serial number is trimmed; a null serial stays null through the ?. operator.
                var driveItemViewModel = _driveItemViewModelFactory((string)disk["PNPDeviceID"], ((string)disk["SerialNumber"])?.Trim());
                driveItemViewModel.ProductName = (string)disk["Model"];
                driveItemViewModel.FirmwareVersion = (string)disk["FirmwareRevision"];
                driveItemViewModel.Interface = (string)disk["InterfaceType"];
                // Example: 256 060 514 304 bytes gives a capacity of about 238.47.
                driveItemViewModel.DriveCapacity = Convert.ToDecimal(disk["Size"]) / _bytesPerGByte;
                ReadPartitions(driveItemViewModel, (string)disk["DeviceID"]);
                ReadSmartData(driveItemViewModel, failurePredictTable);
                driveItemViewModel.UpdateSmartAttributeViewSource();

                _log?.Info($"Found SSD '{driveItemViewModel.ProductName}' ({driveItemViewModel.DriveLetters})");
                driveItemViewModels.Add(driveItemViewModel);
            }

            return driveItemViewModels;
        }

        private void ReadPartitions(DriveItemViewModel driveItemViewModel, string diskDeviceId)
        {
            var letters = new List<string>();
            var fileSystems = new List<string>();
            double size = 0, freeSpace = 0;
            int partitions = 0;

            // Backslashes in the disk's device id are doubled so that the id stays a valid WQL
            // string literal.
            foreach (var partition in Query(@"root\cimv2", $"ASSOCIATORS OF {{Win32_DiskDrive.DeviceID='{diskDeviceId.Replace(@"\", @"\\")}'}} WHERE AssocClass = Win32_DiskDriveToDiskPartition"))
            {
                // Every partition counts, even one without a logical disk. Only partitions with
                // logical disks add letters, file systems and space.
                partitions++;
                foreach (var logicalDisk in Query(@"root\cimv2", $"ASSOCIATORS OF {{Win32_DiskPartition.DeviceID='{partition["DeviceID"]}'}} WHERE AssocClass = Win32_LogicalDiskToPartition"))
                {
                    letters.Add((string)logicalDisk["DeviceID"]);
                    fileSystems.Add((string)logicalDisk["FileSystem"]);
                    size += Convert.ToDouble(logicalDisk["Size"]) / _bytesPerGByte;
                    freeSpace += Convert.ToDouble(logicalDisk["FreeSpace"]) / _bytesPerGByte;
                }
            }

            driveItemViewModel.DriveLetters = string.Join(", ", letters);
            // File systems are listed once each, while letters are listed once per logical disk.
            driveItemViewModel.FileSystems = string.Join(", ", fileSystems.Distinct());
            driveItemViewModel.TotalPartitions = partitions;
            driveItemViewModel.VisiblePartitions = letters.Count;
            // Example: three partitions, with letters C: and D:, give 2 visible and 1 hidden
            // partition.
            driveItemViewModel.HiddenPartitions = partitions - letters.Count;
            driveItemViewModel.FreeSpace = freeSpace;
            driveItemViewModel.UsedSpace = size - freeSpace;
            // Example: a size of 100 with 25 free gives round(75 × 100 / 100) = 75. With no
            // lettered volume the size is 0 and the percentage is 0, with no division.
            driveItemViewModel.PercentageUsedSpace = size > 0 ? (int)Math.Round((size - freeSpace) * 100 / size) : 0;
        }

        /// <summary>
        /// Fills the drive's S.M.A.R.T. attributes from the table Windows keeps for it, and its
        /// temperature (attribute 194, lowest raw byte) and life (the normalised value of the first
        /// wear attribute it has: 231 life left, 233 media wearout, 202 percentage used).
        /// </summary>
        private void ReadSmartData(DriveItemViewModel driveItemViewModel, List<ManagementObject> failurePredictTable)
        {
            // The drive's row is the one whose InstanceName starts with the drive's PNP device id,
            // ignoring case. Without a row, the drive keeps its earlier attributes, temperature
            // and life.
            var failurePredictData = failurePredictTable
                .FirstOrDefault(x => ((string)x["InstanceName"]).StartsWith(driveItemViewModel.PnpDeviceId, StringComparison.OrdinalIgnoreCase));
            if (failurePredictData == null)
            {
                return;
            }

            var attributes = SmartAttributeParser.Parse((byte[])failurePredictData["VendorSpecific"]);
            // Cleared and refilled, so a timer refresh replaces the earlier attributes instead of
            // adding to them.
            driveItemViewModel.SmartAttributeViewModels.Clear();
            foreach (var attribute in attributes)
            {
                driveItemViewModel.SmartAttributeViewModels.Add(attribute);
            }
            driveItemViewModel.FilterSmartData();

            var temperature = attributes.FirstOrDefault(x => x.Id == (int)SmartAttributeType.Temperature);
            if (temperature != null)
            {
                // Example: a raw value of 4294967335 (0x100000027) keeps only its low byte 0x27,
                // so the temperature is 39.
                driveItemViewModel.Temperature = (int)(long.Parse(temperature.RawValue) & 0xFF);
            }

            var life = attributes.FirstOrDefault(x => x.Id == 231) ?? attributes.FirstOrDefault(x => x.Id == 233) ?? attributes.FirstOrDefault(x => x.Id == 202);
            if (life != null)
            {
                driveItemViewModel.Life = int.Parse(life.Value);
            }
        }

        /// <summary>
        /// The S.M.A.R.T. tables Windows keeps for the drives, one row a drive; read once for all drives.
        /// </summary>
        private List<ManagementObject> ReadFailurePredictTable()
        {
            try
            {
                return Query(@"root\WMI", "SELECT * FROM MSStorageDriver_FailurePredictData");
            }
            catch (ManagementException e)
            {
                // Windows keeps no such table on a machine with NVMe drives only ("Not supported").
                _log?.Warn($"No S.M.A.R.T. data: {e.Message}");
                // With an empty table, ReadSmartData finds no row for any drive and returns early,
                // so drives are still listed, just without S.M.A.R.T. data.
                return new List<ManagementObject>();
            }
        }

        private static List<ManagementObject> Query(string scope, string query)
        {
            using (var searcher = new ManagementObjectSearcher(scope, query))
            {
                // The results are copied into a list inside the using block, so callers can
                // enumerate them after the searcher is disposed.
                return searcher.Get().Cast<ManagementObject>().ToList();
            }
        }
    }
}
