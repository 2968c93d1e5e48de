/*
 * Sends analytics events to Firebase once its dependency check succeeds. Init starts an
 * asynchronous check, and only when that check reports Available does the callback store the
 * default app and log a login event. Until then, app stays null. Both TrackEvent overloads and
 * ApplicationOnPause return without doing anything while app is null, so any event sent before
 * then is dropped.
 */
using System.Collections.Generic;
using Firebase;
using Firebase.Analytics;
using UnityEngine;
using Parameter = Firebase.Analytics.Parameter;

namespace RalraLia.Analytics
{
	public class FirebaseAnalytics : IAnalytic
	{
		private FirebaseApp app;

		public void ApplicationOnPause(bool Paused)
		{
			if(app == null)
			{
				return;
			}
			if(!Paused)
			{
			}
		}

		public void TrackEvent(string eventName)
		{
			if(app == null)
			{
				return;
			}
			Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);
		}

		public void TrackEvent(string eventName, Dictionary<string, object> parameters)
		{
			if(app == null)
			{
				return;
			}
			// Every value is sent as its ToString text, and a null value throws
			// NullReferenceException here.
			Parameter[] array = new Parameter[parameters.Count];
			int num = 0;
			foreach(KeyValuePair<string, object> item in parameters)
				array[num++] = new Parameter(item.Key, item.Value.ToString());
			Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName, array);
		}

		public void Init()
		{
			FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
			{
				var dependencyStatus = task.Result;
				if(dependencyStatus == DependencyStatus.Available)
				{
					app = FirebaseApp.DefaultInstance;
					Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventLogin);
				}
				else
				{
					Debug.LogError(string.Format("Could not resolve all Firebase dependencies: {0}", dependencyStatus));
				}
			});
		}
	}
}
