/*
 * Prism document events; only CurrentLayerChanged carries a payload, the layer.
 */
using Common.Core.Interfaces;
using Prism.Events;

namespace Common.Core.Events.DocumentEvents
{
    public class DocumentUnloaded : PubSubEvent
    {
    }

    public class FilterValueChanged : PubSubEvent
    {
    }

    public class CurrentLayerChanged : PubSubEvent<ILayer>
    {
    }
}
