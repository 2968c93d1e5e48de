/*
 * Sends analytics events to two providers that Start creates and initializes. Each TrackEvent
 * overload forwards to every provider, and the pause state is relayed as well.
 */
using System.Collections.Generic;
using UnityEngine;
using RalraLia.Analytics;

public class TrackingManager : SingletonMono<TrackingManager>
{
	private List<IAnalytic> analticProviders = new List<IAnalytic>();

	// Use this for initialization
	void Start()
	{
		// Providers exist only after Start runs; events sent before then loop over an empty list
		// and reach no provider.
		analticProviders.Add(new FacebookAnalytics());
		analticProviders.Add(new FirebaseAnalytics());
		foreach (IAnalytic analytic in analticProviders)
		{
			analytic.Init();
		}
	}
	
	public void TrackEvent(string eventName)
	{
		foreach (IAnalytic analytic in analticProviders)
		{
			analytic.TrackEvent(eventName);
		}
	}

	public void TrackEvent(string eventName, Dictionary<string, object> parameters)
	{
		foreach (IAnalytic analytic in analticProviders)
		{
			analytic.TrackEvent(eventName, parameters);
		}
	}

	public void TrackEvent(string eventName, string Key, string value)
	{
		// Wraps the single key/value pair in a new dictionary and reuses the dictionary overload.
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters[Key] = value;
		TrackEvent(eventName, parameters);
	}

	void OnApplicationQuit()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
		foreach (IAnalytic analytic in analticProviders)
		{
			analytic.ApplicationOnPause(pauseStatus);
		}
	}
}
