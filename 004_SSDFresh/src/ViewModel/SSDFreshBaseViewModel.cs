using AbCommons.ViewModels;
using AbLog.Commons.Interfaces;
using Easy.MessageHub;

namespace SSDFresh.ViewModel
{
    /// <summary>
    /// Base for view models that share the log and the message hub.
    /// </summary>
    public class SSDFreshBaseViewModel : BaseViewModel
    {
        protected readonly IAbLog _log;
        protected readonly IMessageHub _messageHub;

        public SSDFreshBaseViewModel(IAbLog log, IMessageHub messageHub)
        {
            _log = log;
            _messageHub = messageHub;

            //Subscribe to messages
            SubscribeToMessages();
        }

        /// <summary>
        /// Subscribes to message from the current MessageHub.
        /// Just override it and subscribe to all needed messages.
        /// </summary>
        /// <remarks><see cref="IMessageHub.Subscribe{TMessage}(System.Action{TMessage})"/></remarks>
        protected virtual void SubscribeToMessages()
        {

        }
    }
}
