/*
 * Base for view models that show a list of drives and a selected drive. The constructor fills the
 * list from the control service, leaving out drives whose serial number is in the ignored-devices
 * setting. Each instance subscribes to the hub, so a selection made in one such view model is
 * published and copied into every other one. The list is rebuilt whenever an
 * UpdateDriveItemViewModels message arrives. Ignoring a drive only publishes an IgnoreDrive
 * message; the list changes when that later rebuild message comes.
 */
using AbCommons.Commands;
using AbCommons.ViewModels;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Messages;
using SSDFresh.Model.Models;
using SSDFresh.Service;
using SSDFresh.ViewModel.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace SSDFresh.ViewModel
{
    public abstract class SSDFreshDriveItemBaseViewModel : SSDFreshBaseViewModel
    {
        protected readonly SsdControlService _ssdControlService;
        protected readonly AppSettings _appSettings;

        protected DriveItemViewModel _selectedDriveItemViewModel;

        public DriveItemViewModel SelectedDriveItemViewModel
        {
            get { return _selectedDriveItemViewModel; }
            // Publishes only when SetProperty reports a real change. Every subscribed view model,
            // including this one, then receives the message. Here the handler finds the value
            // already equal and stops there.
            set { if (SetProperty(ref _selectedDriveItemViewModel, value)) _messageHub.Publish(new SelectedDriveChanged(value)); }
        }

        public ICommand IgnoreDriveCommand { get; }

        public ObservableCollection<DriveItemViewModel> DrivesItemViewModels { get; } = new ObservableCollection<DriveItemViewModel>();

        protected SSDFreshDriveItemBaseViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings appSettings) : base (log, messageHub)
        {
            _ssdControlService = ssdControlService;
            _appSettings = appSettings;

            UpdateDriveItemViewModels();

            // Update once language changed
            AbDefault.AbstractApplication.Language.LanguageChanged += newLanguage =>
            {
                InvokePropertyChanged(nameof(DrivesItemViewModels));
                InvokePropertyChanged(nameof(SelectedDriveItemViewModel));
            };

            IgnoreDriveCommand = new RelayCommandGeneric<DriveItemViewModel>(IgnoreDrive);
        }

        protected override void SubscribeToMessages()
        {
            _messageHub.Subscribe<UpdateDriveItemViewModels>(_ => UpdateDriveItemViewModels());
            // The base constructor calls this before the derived constructor body runs, so
            // _messageHub is already set but _ssdControlService and _appSettings are not yet
            // assigned.
            _messageHub.Subscribe<SelectedDriveChanged>(SelectedDriveChanged);

            base.SubscribeToMessages();
        }

        protected virtual void SelectedDriveChanged(SelectedDriveChanged obj)
        {
            // Writes the backing field directly instead of the public setter, so receiving a
            // selection never publishes it again and cannot start a message loop between view
            // models.
            SetProperty(ref _selectedDriveItemViewModel, obj.NewSelectedDrive, nameof(SelectedDriveItemViewModel));
        }

        protected virtual void UpdateDriveItemViewModels()
        {
            // The list is cleared and refilled rather than replaced, because bindings hold the
            // collection from the get-only property.
            DrivesItemViewModels.Clear();

            // A null setting is treated as "nothing ignored", so every drive from the service is
            // shown.
            var ignoredDrives = _appSettings.IgnoredDevices ?? Enumerable.Empty<IgnoredDevice>();

            // Matching is by serial number only. For example, if an ignored entry has serial "S1",
            // a drive with serial "S1" is skipped whatever its product name.
            foreach (DriveItemViewModel driveItemViewModel in _ssdControlService.DriveItemViewModels.Where(d => !ignoredDrives.Any(x => x.SerialNumber.Equals(d.SerialNumber))))
            {
                DrivesItemViewModels.Add(driveItemViewModel);
            }

            // On an empty list the previous selection is left unchanged.
            if (DrivesItemViewModels.Count > 0)
            {
                // Prefers the drive carrying the "C:" letter. For drives [D:, C:] the second is
                // chosen, and for [D:, E:] the first. Assigning through the setter publishes the
                // choice to the other view models.
                SelectedDriveItemViewModel = DrivesItemViewModels.FirstOrDefault(x => x.DriveLetters.Contains("C:")) ??
                                                DrivesItemViewModels.FirstOrDefault();
            }

            InvokePropertyChanged(nameof(DrivesItemViewModels));
            InvokePropertyChanged(nameof(SelectedDriveItemViewModel));
        }

        private void IgnoreDrive(DriveItemViewModel driveItemViewModel)
        {
            var ignoredDevice = new IgnoredDevice()
            {
                ProductName = driveItemViewModel.ProductName,
                SerialNumber = driveItemViewModel.SerialNumber
            };
            // The ignore list is not changed here; the handler of this message is expected to act,
            // with the flag passed as true.
            _messageHub.Publish(new IgnoreDrive(ignoredDevice, true));
        }
    }
}
