/*
 * Adds nothing to the base view model beyond its log and message hub.
 */
using AbLog.Commons.Interfaces;
using Easy.MessageHub;

namespace SSDFresh.ViewModel.ViewModels
{
    public class UITestViewModel : SSDFreshBaseViewModel
    {
        public UITestViewModel(IAbLog log, IMessageHub messageHub) : base(log, messageHub)
        {
        }
    }
}
