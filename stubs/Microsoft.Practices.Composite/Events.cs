// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite), written from its
// callers in this code base: the event aggregator, which hands out one shared event object per
// event type, and the subscriber list behind every event.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.Composite.Events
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
                EventBase evt;
                if (!_events.TryGetValue(typeof(TEventType), out evt))
                {
                    evt = new TEventType();
                    _events.Add(typeof(TEventType), evt);
                }
                return (TEventType)evt;
            }
        }
    }

    /// <summary>
    /// Subscribers are held weakly: a subscriber that is collected without unsubscribing drops out
    /// of the list. Static handlers are held strongly.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        protected void InternalSubscribe(Delegate handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            lock (_subscriptions)
                _subscriptions.Add(new Subscription(handler));
        }

        protected void InternalUnsubscribe(Delegate handler)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Matches(handler) || s.GetHandler() == null);
        }

        /// <summary>Live handlers at the time of the call; dead subscriptions are pruned.</summary>
        protected List<Delegate> GetHandlers()
        {
            var handlers = new List<Delegate>();
            lock (_subscriptions)
            {
                for (int i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    Delegate d = _subscriptions[i].GetHandler();
                    if (d == null)
                        _subscriptions.RemoveAt(i);
                    else
                        handlers.Insert(0, d);
                }
            }
            return handlers;
        }

        private sealed class Subscription
        {
            private readonly Type _delegateType;
            private readonly MethodInfo _method;
            private readonly WeakReference _target;
            private readonly Delegate _static;

            public Subscription(Delegate handler)
            {
                _delegateType = handler.GetType();
                _method = handler.Method;
                if (handler.Target == null)
                    _static = handler;
                else
                    _target = new WeakReference(handler.Target);
            }

            public Delegate GetHandler()
            {
                if (_static != null)
                    return _static;
                object target = _target.Target;
                return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
            }

            public bool Matches(Delegate handler)
            {
                if (handler.Method != _method)
                    return false;
                return _static != null ? handler.Target == null : ReferenceEquals(handler.Target, _target.Target);
            }
        }
    }
}
