/*
 * Two payload-free Prism events for filter reset and enable changes.
 */
using Prism.Events;

namespace Common.Infrastructure.Events.FiltersCommandEvents
{
    public class FilterResetChanged : PubSubEvent
    {
    }

    public class FilterEnabledChanged : PubSubEvent
    {
    }
}
