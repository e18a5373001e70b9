/*
 * A payload-free Prism event named for the application closing.
 */
using Prism.Events;

namespace Common.Infrastructure.Events
{
    public class CloseAppEvent : PubSubEvent
    {
    }
}
