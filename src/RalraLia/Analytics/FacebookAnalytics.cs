/*
 * Forwards analytics to the Facebook SDK: Init and a resume both initialize the SDK first if
 * needed and then call FB.ActivateApp, while TrackEvent passes events straight to FB.LogAppEvent.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace RalraLia.Analytics
{
	public class FacebookAnalytics : IAnalytic
	{
		public void Init()
		{
			if(FB.IsInitialized)
			{
				FB.ActivateApp();
			}
			else
			{
				FB.Init(delegate
				{
					FB.ActivateApp();
				});
			}
		}

		public void TrackEvent(string eventName)
		{
			FB.LogAppEvent(eventName);
		}

		public void TrackEvent(string eventName, Dictionary<string, object> parameters)
		{
			FB.LogAppEvent(eventName, parameters: parameters);
		}

		public void ApplicationOnPause(bool Paused)
		{
			// Activation is recorded only on a resume; a pause does nothing here.
			if(!Paused)
			{
				if(FB.IsInitialized)
				{
					FB.ActivateApp();
				}
				else
				{
					FB.Init(delegate
					{
						FB.ActivateApp();
					});
				}
			}
		}
	}
}
