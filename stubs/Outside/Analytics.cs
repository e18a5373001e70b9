// Stand-in for the analytics service, which cannot be had here: it keeps what was sent, in order,
// where the example and the tests read it.
using System;
using System.Collections.Generic;

namespace Common.Web.Helpers
{
    public static class Analytics
    {
        public static List<(Enum Event, object Value)> Sent { get; } = new List<(Enum Event, object Value)>();

        public static void Send(Enum analyticsEvent, object value)
        {
            Sent.Add((analyticsEvent, value));
        }
    }
}
