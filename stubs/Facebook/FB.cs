// Stand-in for the Facebook SDK's FB (Facebook.Unity): Init finishes at once and calls its
// callback; each app event (ActivateApp logs the activation event) is kept in LoggedEvents (for
// tests) and printed as "[Facebook] event NAME {params}". As in the SDK, events need FB.Init first.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        // The event name the SDK logs for an app activation.
        const string ActivatedAppEventName = "fb_mobile_activate_app";

        public static readonly List<LoggedAppEvent> LoggedEvents = new List<LoggedAppEvent>();

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("[Facebook] init");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Record(new LoggedAppEvent(ActivatedAppEventName, null, null));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Record(new LoggedAppEvent(logEvent, valueToSum, parameters));
        }

        static void Record(LoggedAppEvent appEvent)
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Facebook object is not yet loaded. Did you call FB.Init()?");
            }
            LoggedEvents.Add(appEvent);
            Debug.Log("[Facebook] event " + appEvent);
        }
    }
}
