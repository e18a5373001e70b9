// Stand-in for Prism's event aggregator (Prism.Events), which no registry here serves: one event
// object per event type, whose subscribers are called in order on Publish.
using System;
using System.Collections.Generic;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEvent GetEvent<TEvent>() where TEvent : class, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEvent GetEvent<TEvent>() where TEvent : class, new()
        {
            if (!_events.TryGetValue(typeof(TEvent), out object pubSubEvent))
            {
                _events[typeof(TEvent)] = pubSubEvent = new TEvent();
            }
            return (TEvent)pubSubEvent;
        }
    }

    public class PubSubEvent
    {
        private readonly List<Action> _subscribers = new List<Action>();

        /// <summary>
        /// This stub keeps the action strongly and returns nothing, while Prism's default Subscribe
        /// holds it weakly and returns a SubscriptionToken.
        /// </summary>
        public void Subscribe(Action action) => _subscribers.Add(action);

        public void Publish() => _subscribers.ForEach(x => x());
    }

    public class PubSubEvent<TPayload>
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action) => _subscribers.Add(action);

        public void Publish(TPayload payload) => _subscribers.ForEach(x => x(payload));
    }
}
