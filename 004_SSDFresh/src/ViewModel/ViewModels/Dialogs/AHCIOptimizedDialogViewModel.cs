/*
 * Dialog view model that adds nothing to its base; it passes the log and message hub on.
 */
using AbLog.Commons.Interfaces;
using Easy.MessageHub;

namespace SSDFresh.ViewModel.ViewModels.Dialogs
{
    public class AHCIOptimizedDialogViewModel : SSDFreshBaseViewModel
    {
        public AHCIOptimizedDialogViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
        }
    }
}
