/*
 * Both commands only publish a message on the hub: ShowApplication with the Activate flag, and
 * CloseApplication. Whoever subscribes to those messages does the actual work, so this class needs
 * no reference to any window.
 */
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Messages;
using SSDFresh.Model.Messages;

namespace SSDFresh.ViewModel.ViewModels
{
    /// <summary>
    /// The tray icon's menu: bring the window back, or close the application.
    /// </summary>
    public class TrayIconViewModel : SSDFreshBaseViewModel
    {
        public ICommand ShowApplicationCommand { get; }
        public ICommand ExitCommand { get; }

        public TrayIconViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
            ShowApplicationCommand = new RelayCommand(_ => _messageHub.Publish(new ShowApplication(ShowApplicationFlags.Activate)));
            ExitCommand = new RelayCommand(_ => _messageHub.Publish(new CloseApplication()));
        }
    }
}
