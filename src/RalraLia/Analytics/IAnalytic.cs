using System.Collections.Generic;

namespace RalraLia.Analytics
{
	/// <summary>
	/// An analytics provider that TrackingManager forwards its calls to.
	/// </summary>
	public interface IAnalytic
	{
		void Init();

		void TrackEvent(string eventName);

		void TrackEvent(string eventName, Dictionary<string, object> parameters);

		void ApplicationOnPause(bool Paused);
	}
}
