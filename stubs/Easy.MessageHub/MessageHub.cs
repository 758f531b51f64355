// Stand-in for Easy.MessageHub.MessageHub of the third-party package Easy.MessageHub:
// delivers each published message to the subscribers of its type, in the order they subscribed.
using System;
using System.Collections.Generic;

namespace Easy.MessageHub
{
    public class MessageHub : IMessageHub
    {
        private readonly object _lock = new object();
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        public void Publish<T>(T message)
        {
            List<Action<T>> handlers = new List<Action<T>>();
            lock (_lock)
            {
                // Delivery runs on a copy outside the lock, so a handler may subscribe or publish.
                foreach (Subscription subscription in _subscriptions)
                {
                    if (subscription.MessageType == typeof(T))
                    {
                        handlers.Add((Action<T>)subscription.Handler);
                    }
                }
            }

            foreach (Action<T> handler in handlers)
            {
                handler(message);
            }
        }

        public Guid Subscribe<T>(Action<T> action)
        {
            Subscription subscription = new Subscription(Guid.NewGuid(), typeof(T), action);
            lock (_lock)
            {
                _subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        private sealed class Subscription
        {
            public Subscription(Guid token, Type messageType, Delegate handler)
            {
                Token = token;
                MessageType = messageType;
                Handler = handler;
            }

            public Guid Token { get; }

            public Type MessageType { get; }

            public Delegate Handler { get; }
        }
    }
}
