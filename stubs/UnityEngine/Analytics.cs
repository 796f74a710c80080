// Stand-in for UnityEngine.Analytics: custom events are kept in memory (nothing is sent); flushing
// moves the queued events to the sent list.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Only two of the engine's result values are defined.
    /// </summary>
    public enum AnalyticsResult { Ok = 0, InvalidData = 6 }

    public static class Analytics
    {
        internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> queued = new List<KeyValuePair<string, Dictionary<string, object>>>();
        internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> sent = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
            Dictionary<string, object> copy = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            queued.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, copy));
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult FlushEvents()
        {
            sent.AddRange(queued);
            queued.Clear();
            return AnalyticsResult.Ok;
        }
    }
}
