/*
 * View model of the dialog about a stopped WMI service. Close only publishes CloseDialog for this
 * dialog type. StartWmi asks the service checker to start WMI and logs the result. Only on success
 * does it close the dialog and publish a drive update, so the drives can be read now that WMI
 * runs. On failure the dialog stays open.
 */
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Check;
using Easy.MessageHub;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;

namespace SSDFresh.ViewModel.ViewModels.Dialogs
{
    /// <summary>
    /// Offers to start the WMI service, without which no drive can be read.
    /// </summary>
    public class WmiServiceNotRunningDialogViewModel : SSDFreshBaseViewModel
    {
        public ICommand StartWmiCommand { get; }
        public ICommand CloseCommand { get; }

        public WmiServiceNotRunningDialogViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
            StartWmiCommand = new RelayCommand(StartWmi);
            CloseCommand = new RelayCommand(_ => _messageHub.Publish(new CloseDialog(DialogType.WmiServiceNotRunning)));
        }

        private void StartWmi(object obj)
        {
            var started = new ServiceChecker().StartWmi();
            _log?.Info($"[CMD] Starting the WMI service: {started}");
            if (started)
            {
                _messageHub.Publish(new CloseDialog(DialogType.WmiServiceNotRunning));
                _messageHub.Publish(new UpdateDriveItemViewModels(UpdateDrivesOrigin.DrivesChanged));
            }
        }
    }
}
