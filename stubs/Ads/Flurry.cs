// Stand-in for the Flurry analytics plugin (Prime31 FlurryAnalytics): sessions and events are written to the log.
using UnityEngine;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void startSession(string apiKey)
		{
			Debug.Log("[Flurry] session started");
		}

		public static void logEvent(string eventName)
		{
			Debug.Log("[Flurry] event " + eventName);
		}
	}
}
