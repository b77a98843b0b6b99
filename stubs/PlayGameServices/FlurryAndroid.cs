// Stand-in for Prime31's FlurryAndroid analytics: logs each event in memory; sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAndroid
{
    // One logged event, readable by the host.
    public class LoggedEvent
    {
        public string eventName;
        public Dictionary<string, string> parameters;
    }

    // Host: every event logged, in order.
    public static readonly List<LoggedEvent> loggedEvents = new List<LoggedEvent>();

    static FlurryAndroid()
    {
        Engine.Resetting += () => loggedEvents.Clear();
    }

    public static void onStartSession(string apiKey, bool initializeAds, bool enableTestAds)
    {
    }

    public static void logEvent(string eventName, bool isTimed)
    {
        logEvent(eventName, null, isTimed);
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        var copy = parameters == null ? null : new Dictionary<string, string>(parameters);
        loggedEvents.Add(new LoggedEvent { eventName = eventName, parameters = copy });
    }
}
