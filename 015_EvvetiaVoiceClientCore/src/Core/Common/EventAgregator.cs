/*
 * Static front for one process-wide Prism aggregator. Every caller shares _aggregator, and
 * publishers and subscribers meet only when they name the same TEventType class.
 */
using System;
using Prism.Events;

namespace Evvetia.Voice.Client.Core.Core.Common
{
    public class EventAgregator
    {
        private static IEventAggregator _aggregator = new EventAggregator();

        public static void Subscribe<TEventType, TEventArgType>(Action<TEventArgType> actiom)
            where TEventType : PubSubEvent<TEventArgType>, new()
        {
            _aggregator.GetEvent<TEventType>().Subscribe(actiom);
        }

        public static void Publish<TEventType, TEventArgType>(TEventArgType actiom)
            where TEventType : PubSubEvent<TEventArgType>, new()
        {
            _aggregator.GetEvent<TEventType>().Publish(actiom);
        }

        public static void Unsubscribe<TEventType, TEventArgType>(Action<TEventArgType> actiom) where TEventType : PubSubEvent<TEventArgType>, new()
        {
            // Prism removes only the subscription made with this same delegate.
            _aggregator.GetEvent<TEventType>().Unsubscribe(actiom);
            
        }
    }
}
