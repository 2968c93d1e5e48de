/*
 * Wraps the Facebook SDK to start it, log app activation and send named app events. Both start-up
 * and resume activate at once when the SDK is already initialized. Otherwise they start
 * initialization and activate in its completion callback.
 */
using System.Collections.Generic;
using Facebook.Unity;

namespace RalraLia.Analytics
{
    public class FacebookAnalytics2
    {
        public void Init()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(OnInitComplete);
            }
        }

        public void TrackEvent(string eventName)
        {
            // Logs with no value to sum and no parameters.
            FB.LogAppEvent(eventName, null, null);
        }

        public void ApplicationOnPause(bool Paused)
        {
            // Only resuming triggers activation; a pause returns without contacting the SDK.
            if (Paused)
            {
                return;
            }

            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                FB.Init(OnResumeInitComplete);
            }
        }

        public void TrackEvent(string eventName, Dictionary<string, object> parameters)
        {
            // Parameters go out unchanged alongside the event name, with no value to sum.
            FB.LogAppEvent(eventName, null, parameters);
        }

        static void OnInitComplete()
        {
            FB.ActivateApp();
        }

        static void OnResumeInitComplete()
        {
            FB.ActivateApp();
        }
    }
}
