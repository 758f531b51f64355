using System.Windows.Controls;
using System.Windows.Threading;
using Easy.MessageHub;
using SSDFresh.Model.Enums;
using SSDFresh.Model.Messages;
using SSDFresh.View.Dialogs;

namespace SSDFresh.Service
{
    /// <summary>
    /// Builds the dialog view for a DialogType (its view model comes from the locator) and hands
    /// it to the main window.
    /// </summary>
    public class DialogService
    {
        public DialogService(IMessageHub messageHub, Dispatcher dispatcher)
        {
            messageHub.Subscribe<CreateDialog>(msg => dispatcher.Invoke(() =>
            {
                UserControl dialog = msg.DialogType == DialogType.WmiServiceNotRunning
                    ? new WmiServiceNotRunningDialog()
                    : new CloseAppWhileWatcherActiveDialog();
                messageHub.Publish(new ShowDialog(msg.DialogType, dialog));
            }));
        }
    }
}
