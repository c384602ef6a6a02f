// Stand-in for Prism.Events (not served by any registry here): an event aggregator holding one
// event object of each type, whose subscribers are called on Publish.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public abstract class EventBase
    {
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var found))
                    _events[typeof(TEventType)] = found = new TEventType();
                return (TEventType)found;
            }
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        /// <summary>
        /// The action is held strongly and nothing is returned, whereas Prism's Subscribe keeps a
        /// weak reference by default and returns a SubscriptionToken.
        /// </summary>
        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers)
                _subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> action)
        {
            lock (_subscribers)
                _subscribers.Remove(action);
        }

        public void Publish(TPayload payload)
        {
            Action<TPayload>[] subscribers;
            lock (_subscribers)
                subscribers = _subscribers.ToArray();
            foreach (var subscriber in subscribers)
                subscriber(payload);
        }
    }
}
