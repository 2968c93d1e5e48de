// Part of the Firebase stand-in: one event logged through FirebaseAnalytics.LogEvent, as kept in
// FirebaseAnalytics.LoggedEvents for tests.
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public class LoggedEvent
    {
        public readonly string Name;
        public readonly Dictionary<string, object> Parameters;

        public LoggedEvent(string name, Dictionary<string, object> parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        public override string ToString()
        {
            return Name + " {" + string.Join(", ", Parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}
