/*
 * Holds one drive's display state for the UI, with each setter shown raising change notifications
 * through the base view model's SetProperty. The Life and Temperature setters publish
 * notifications on the message hub when the health state falls or the temperature reaches the
 * configured threshold. Life is also saved per device id in App.Settings, so the constructor can
 * restore it. IsSsd is derived from the ignored-device list by serial number, publishes
 * IgnoreDrive when toggled, and is recomputed when an UpdateDriveItemViewModels message with the
 * IgnoredDrives origin arrives. FilterSmartData removes S.M.A.R.T. rows of undefined type, and
 * UpdateSmartAttributeViewSource exposes the rows through a filtered CollectionViewSource.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using AbCommons.ViewModels;
using System.Windows;
using AbLog.Commons;
using AbLog.Commons.Interfaces;
using AbLanguage;
using AbDefault;
using Easy.MessageHub;
using SSDFresh.Messages;
using Controller;
using SmartData = Controller.SmartData;
using SSDFresh.Helper;
using SSDFresh.Model;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;
using SSDFresh.Model.Models;

namespace SSDFresh.ViewModel.ViewModels
{
    public class DriveItemViewModel : BaseViewModel
    {
        private readonly IAbLog _log;
        private readonly IMessageHub _messageHub;
        private readonly AppSettings _appSettings;
        private string _driveLetters;
        private string _productName;
        private string _firmwareVersion;
        private decimal _driveCapacity;
        private int _temperature;
        private int _life;
        private string _filesystems;
        private string _interface;
        private double _freeSpace;
        private double _usedSpace;
        private int _percentageFreeSpace;
        private int _percentageUsedSpace;
        private int _hiddenPartitions;
        private int _visiblePartitions;
        private int _totalPartitions;
        /// <summary>
        /// Replaced on each UpdateSmartAttributeViewSource call and read by the language-change
        /// handler to refresh the visible rows.
        /// </summary>
        private CollectionViewSource _smartAttributeViewSource;

        /// <summary>
        /// Key under which Life is stored in App.Settings.DeviceLifeDictionary.
        /// </summary>
        public string PnpDeviceId { get; }

        /// <summary>
        /// Compared with IgnoredDevices entries to decide IsSsd.
        /// </summary>
        public string SerialNumber { get; }

        public int VisiblePartitions
        {
            get { return _visiblePartitions; }
            set { SetProperty(ref _visiblePartitions, value); }
        }

        public int HiddenPartitions
        {
            get { return _hiddenPartitions; }
            set { SetProperty(ref _hiddenPartitions, value); }
        }

        public int TotalPartitions
        {
            get { return _totalPartitions; }
            set { SetProperty(ref _totalPartitions, value); }
        }

        public int PercentageFreeSpace
        {
            get { return _percentageFreeSpace; }
            set { SetProperty(ref _percentageFreeSpace, value); }
        }

        public int PercentageUsedSpace
        {
            get { return _percentageUsedSpace; }
            set
            {
                SetProperty(ref _percentageUsedSpace, value);
                // Free is always recomputed from used, so setting 30 yields 70; setting only
                // PercentageUsedSpace keeps the pair consistent.
                PercentageFreeSpace = 100 - PercentageUsedSpace;
            }
        }

        public string UsedSpaceString => DataSizeStringHelper.GetStringForDataSize(UsedSpace, DataSize.GByte);

        public string FreeSpaceString => DataSizeStringHelper.GetStringForDataSize(FreeSpace, DataSize.GByte);

        public double FreeSpace
        {
            get { return _freeSpace; }
            set
            {
                SetProperty(ref _freeSpace, value);
                // FreeSpaceString and UsedSpaceString are computed with no backing field, so
                // bindings only re-read them when notified here.
                InvokePropertyChanged(nameof(FreeSpaceString));
            }
        }

        public double UsedSpace
        {
            get { return _usedSpace; }
            set
            {
                SetProperty(ref _usedSpace, value);
                InvokePropertyChanged(nameof(UsedSpaceString));
            }
        }

        public string FileSystems
        {
            get { return _filesystems; }
            set { SetProperty(ref _filesystems, value); }
        }

        public string Interface
        {
            get { return _interface; }
            set { SetProperty(ref _interface, value); }
        }

        public int Life
        {
            get { return _life; }
            set
            {
                // The old value must be captured before SetProperty overwrites the field, so both
                // health states can be compared.
                var previous = _life;
                if(SetProperty(ref _life, value))
                {
                    // Saved under the device id so a later view model for the same device starts
                    // from this value in its constructor.
                    App.Settings.DeviceLifeDictionary[PnpDeviceId] = _life;
                    // Publishes only when the state computed from the old value is greater than
                    // the new one; an equal or greater new state publishes nothing.
                    if (HealthStateHelper.GetState(previous) > HealthStateHelper.GetState(_life))
                    {
                        _messageHub.Publish(new ShowHealthStatusNotification(this));
                    } 
                }
            }
        }

        public int Temperature
        {
            get { return _temperature; }
            set
            {
                // Fires only on an actual change at or above the threshold: with a threshold of
                // 70, readings of 72 and then 74 publish twice, and a repeated 74 does not publish
                // again.
                if (SetProperty(ref _temperature, value) && value >= App.Settings.UpperTemperatureThreshold)
                {
                    _messageHub.Publish(new ShowTemperatureNotification(value, false));
                }
            }
        }

        public string DriveCapacityString => DataSizeStringHelper.GetStringForDataSize((double)DriveCapacity, DataSize.GByte);

        public decimal DriveCapacity
        {
            get { return _driveCapacity; }
            set { SetProperty(ref _driveCapacity, value); }
        }

        public string ProductName
        {
            get { return _productName; }
            set { SetProperty(ref _productName, value); }
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { SetProperty(ref _firmwareVersion, value); }
        }

        public string DriveLetters
        {
            get { return _driveLetters; }
            set { SetProperty(ref _driveLetters, value); }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        private bool _isSSD = true;
        public bool IsSsd
        {
            get { return _isSSD; }
            set
            {
                if (SetProperty(ref _isSSD, value))
                {
                    // Ignored entries are matched against SerialNumber everywhere.
                    var deviceItem = new IgnoredDevice { ProductName = ProductName, SerialNumber = SerialNumber };
                    // The flag is the inverse of the new value, so unmarking the drive as SSD
                    // (false) sends true; nothing is sent when the value is unchanged.
                    _messageHub.Publish(new IgnoreDrive(deviceItem, !value));
                }
            }
        }
        
        /// <summary>
        /// Getter-only and initialized here, so the collection instance never changes; views and
        /// filters attach to this same object.
        /// </summary>
        public ObservableCollection<SmartAttributeViewModel> SmartAttributeViewModels { get; } = new ObservableCollection<SmartAttributeViewModel>();

        public CollectionViewSource SmartAttributeViewSource
        {
            get { return _smartAttributeViewSource; }
            set { SetProperty(ref _smartAttributeViewSource, value); }
        }
        
        /// <summary>
        /// Takes only the two per-device constructor arguments; whoever implements it supplies the
        /// log, hub and settings.
        /// </summary>
        public delegate DriveItemViewModel Factory(string pnpDeviceId, string serialNumber);      
        
        public DriveItemViewModel(IAbLog log, IMessageHub messageHub, AppSettings appSettings, string pnpDeviceId, 
            string serialNumber)
        {
            _log = log;
            _messageHub = messageHub;
            _appSettings = appSettings;
            PnpDeviceId = pnpDeviceId;
            SerialNumber = serialNumber;
            // Writes the field directly, so the Life setter's persistence and notification logic
            // does not run during construction.
            if (App.Settings.DeviceLifeDictionary.TryGetValue(PnpDeviceId, out var deviceLife))
            {
                _life = deviceLife;
            }
            // When IgnoredDevices is null, the negated lifted bool is null and the ?? operator
            // yields true. When the list holds this serial, Any is true and the result is false.
            _isSSD = !_appSettings.IgnoredDevices?.Any(x => x.SerialNumber.Equals(SerialNumber)) ?? true;
            // Only the IgnoredDrives origin has an effect in the handler; other origins are
            // ignored.
            _messageHub.Subscribe<UpdateDriveItemViewModels>(msg =>
            {
                UpdateDriveItemViewModels(msg.Origin);
            });
            // Life's displayed text can depend on the language, so the handler raises change
            // notifications instead of changing any state.
            AbstractApplication.Language.LanguageChanged += newLanguage =>
            {
                // Raised on a language change so bindings re-read Life.
                InvokePropertyChanged(nameof(Life));
                // The S.M.A.R.T. rows are converted again, in the new language.
                SmartAttributeViewSource?.View?.Refresh();
            };
        }
        
        private void UpdateDriveItemViewModels(UpdateDrivesOrigin origin)
        {
            if (origin == UpdateDrivesOrigin.IgnoredDrives)
            {
                // Assigns the field instead of the property so that IsSsd's setter does not
                // publish another IgnoreDrive message, then notifies bindings manually.
                _isSSD = !_appSettings.IgnoredDevices?.Any(x => x.SerialNumber.Equals(SerialNumber)) ?? true;
                InvokePropertyChanged(nameof(IsSsd));
            }
        }
        
        public void FilterSmartData()
        {
            if(SmartAttributeViewModels != null)
            {
                // ToList copies the matches first, so removing them does not modify the collection
                // while it is being enumerated.
                var hiddenAttributes = SmartAttributeViewModels.Where(
                    x => x.Type == SmartData.SmartAttributeType.Undefined).ToList();
                if(hiddenAttributes.Count > 0)
                {
                    foreach (var smartAttributeViewModel in hiddenAttributes)
                    {
                        SmartAttributeViewModels.Remove(smartAttributeViewModel);
                        _log?.Debug($"Removed smart attribute '{smartAttributeViewModel.HexId}' as type is 'undefined' from drive '{ProductName}'");
                    }
                }
                else
                {
                    _log?.Debug($"Nothing to remove from drive '{ProductName}'");
                }
            }
        }
        
        /// <summary>
        /// Builds a new view over the same collection; setting the property notifies bindings to
        /// switch to it.
        /// </summary>
        public void UpdateSmartAttributeViewSource()
        {
            SmartAttributeViewSource = new CollectionViewSource
            {
                Source = SmartAttributeViewModels
            };
            // The filter is attached after Source is set; the handler then decides which rows the
            // view shows.
            SmartAttributeViewSource.Filter += SmartAttributeViewSource_Filter;
        }
        
        private void SmartAttributeViewSource_Filter(object sender, FilterEventArgs e)
        {
            // Items that are not attribute view models are rejected instead of throwing.
            if (e.Item is not SmartAttributeViewModel smartAttributeViewModel)
            {
                e.Accepted = false;
                return;
            }

            // Compares the integer Id against six attribute types cast to int; these six ids are
            // the only ones the view shows.
            switch (smartAttributeViewModel.Id)
            {
                case (int) SmartData.SmartAttributeType.PowerOnHoursCount:
                case (int) SmartData.SmartAttributeType.PowerCycleCount:
                case (int) SmartData.SmartAttributeType.Temperature:
                case (int) SmartData.SmartAttributeType.ReportedUncorrectableErrors:
                case (int) SmartData.SmartAttributeType.LBAsWritten:
                case (int) SmartData.SmartAttributeType.LBAsRead:
                    e.Accepted = true;
                    return;
            }

            // Any id outside the six cases above, including undefined ones still in the
            // collection, is hidden.
            e.Accepted = false;
        }
    }
}
