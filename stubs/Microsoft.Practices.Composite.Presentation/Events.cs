// Replacement for the Prism 2 composite library (Microsoft.Practices.Composite.Presentation),
// written from its callers in this code base: the typed event that modules subscribe to and
// publish through the event aggregator. Handlers run on the publisher's thread, in subscription
// order; subscribers are held weakly (see EventBase).
using System;
using Microsoft.Practices.Composite.Events;

namespace Microsoft.Practices.Composite.Presentation.Events
{
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action)
        {
            InternalSubscribe(action);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish(TPayload payload)
        {
            foreach (Delegate handler in GetHandlers())
                ((Action<TPayload>)handler)(payload);
        }
    }
}
