// Part of the Facebook stand-in: one app event logged through FB, as kept in FB.LoggedEvents for
// tests.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public class LoggedAppEvent
    {
        public readonly string Name;
        public readonly float? ValueToSum;
        public readonly Dictionary<string, object> Parameters;

        public LoggedAppEvent(string name, float? valueToSum, Dictionary<string, object> parameters)
        {
            Name = name;
            ValueToSum = valueToSum;
            // A copy, so later changes to the caller's dictionary do not alter the record.
            Parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
        }

        public override string ToString()
        {
            string text = Name;
            if (ValueToSum.HasValue)
            {
                text += " " + ValueToSum.Value;
            }
            return text + " {" + string.Join(", ", Parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        }
    }
}
