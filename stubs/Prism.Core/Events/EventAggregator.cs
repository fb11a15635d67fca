// Stand-in for Prism 6's Prism.Events.IEventAggregator and EventAggregator (Prism.Core): one event
// object per event type, shared by publishers and subscribers.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var evento))
                {
                    evento = new TEventType();
                    _events[typeof(TEventType)] = evento;
                }
                return (TEventType)evento;
            }
        }
    }
}
