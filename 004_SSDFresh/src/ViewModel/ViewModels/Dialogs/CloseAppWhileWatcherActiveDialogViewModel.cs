using System.Windows;
using System.Windows.Input;
using AbCommons.Commands;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;

namespace SSDFresh.ViewModel.ViewModels.Dialogs
{
    /// <summary>
    /// Warns that closing stops the automatic settings check; exiting from here shuts down at once,
    /// since asking again through CloseApplication would only bring this dialog back.
    /// </summary>
    public class CloseAppWhileWatcherActiveDialogViewModel : SSDFreshBaseViewModel
    {
        public ICommand ExitCommand { get; }
        public ICommand CloseCommand { get; }

        public CloseAppWhileWatcherActiveDialogViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
            ExitCommand = new RelayCommand(Exit);
            CloseCommand = new RelayCommand(_ => _messageHub.Publish(new CloseDialog(DialogType.CloseAppWatcherWhileActive)));
        }

        private void Exit(object obj)
        {
            _log?.Info("[CMD] Closing application while the settings check is active.");
            ((App)Application.Current).ShowInternalTipScreen();
            Application.Current.Shutdown();
        }
    }
}
