/*
 * Publishes any value as the payload of a named event through the Prism event aggregator held by
 * ServiceManager. The payload type selects the GenericEvent<T> channel, and the topic string
 * travels inside EventParameters. So a subscriber to one payload type receives every topic
 * published with that type and can filter by EventName.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;

namespace Common
{
    public static class ExtensionServices
    {
        public static void PublishEvent<TEventsubject>(this TEventsubject eventArgs, string eventTopic)
        {
            // When no aggregator is available, the call does nothing and raises no error.
            if (ServiceManager.EventService != null)
            {
                if (ServiceManager.EventService.GetEvent<GenericEvent<TEventsubject>>() != null)
                {
                    GenericEvent<TEventsubject> eventObj = ServiceManager.EventService.GetEvent<GenericEvent<TEventsubject>>();
                    EventParameters<TEventsubject> eventInfo = new EventParameters<TEventsubject>();
                    eventInfo.EventName = eventTopic;
                    eventInfo.EventInfo = eventArgs;
                    eventObj.Publish(eventInfo);
                }
            }
        }

       
     }

    public class GenericEvent<TEventInfo> : CompositePresentationEvent <Common.EventParameters<TEventInfo>>
    {

    }

    public class EventParameters<TEventInfo>
    {
        public
            string EventName
        {
            get;
            set;
        }
        public TEventInfo EventInfo
        {
            get;
            set;
        }
    }
}
