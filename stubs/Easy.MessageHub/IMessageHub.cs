// Stand-in for Easy.MessageHub.IMessageHub of the third-party package Easy.MessageHub:
// only the members this project calls.
using System;

namespace Easy.MessageHub
{
    public interface IMessageHub
    {
        void Publish<T>(T message);

        Guid Subscribe<T>(Action<T> action);
    }
}
