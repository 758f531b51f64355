/*
 * Backs the SMART data widget on top of the shared drive list and selection. Its only own command
 * publishes a message asking for the widget to be hidden.
 */
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model;
using SSDFresh.Model.Messages;
using SSDFresh.Service;
using System.Windows.Input;

namespace SSDFresh.ViewModel.ViewModels
{
    public class SmartDataWidgetViewModel : SSDFreshDriveItemBaseViewModel
    {
        /// <summary>
        /// Unlike the other commands, this one has a public setter and can be replaced after
        /// construction.
        /// </summary>
        public ICommand BackCommand { get; set; }

        public SmartDataWidgetViewModel(IAbLog log, IMessageHub messageHub, SsdControlService ssdControlService, AppSettings appSettings)
            : base(log, messageHub, ssdControlService, appSettings)
        {
            BackCommand = new RelayCommand(HideSmartWidget);
        }

        private void HideSmartWidget(object obj)
        {
            // The widget does not hide itself; whichever view handles this message does.
            _messageHub.Publish(new HideSmartWidgetMessage());
        }
    }
}
