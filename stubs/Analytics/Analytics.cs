// Stand-in for Unity Analytics: custom events are kept here, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            events.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}
