// Stand-in for Firebase Analytics' FirebaseAnalytics (Firebase SDK): each logged event is kept in
// LoggedEvents (for tests) and printed as "[Firebase] event NAME {params}".
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";

        public static readonly List<LoggedEvent> LoggedEvents = new List<LoggedEvent>();

        public static void LogEvent(string name)
        {
            Record(new LoggedEvent(name, new Dictionary<string, object>()));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    values[parameter.Name] = parameter.Value;
                }
            }
            Record(new LoggedEvent(name, values));
        }

        static void Record(LoggedEvent loggedEvent)
        {
            LoggedEvents.Add(loggedEvent);
            Debug.Log("[Firebase] event " + loggedEvent);
        }
    }
}
