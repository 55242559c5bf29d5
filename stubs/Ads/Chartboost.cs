// Stand-in for the Chartboost SDK (ChartboostSDK: CBExternal, CBLocation, the Chartboost component): rewarded videos.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();

		public override string ToString()
		{
			return "Default";
		}
	}

	public static class CBExternal
	{
		internal static bool _started;

		public static void InitChartBoost(string appId, string appSignature)
		{
			_started = !string.IsNullOrEmpty(appId) && !string.IsNullOrEmpty(appSignature);
			Debug.Log("[Chartboost] " + (_started ? "started" : "not started: app id and signature are needed"));
		}

		/// <summary>
		/// Empty in this stub, so the name is ignored and the events are raised directly, whereas
		/// the Chartboost SDK passes it to its native side, which sends callbacks to the object of
		/// that name.
		/// </summary>
		public static void setGameObjectName(string name)
		{
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			Chartboost.Cache(location);
		}
	}

	public class Chartboost : MonoBehaviour
	{
		private static readonly HashSet<CBLocation> _cached = new HashSet<CBLocation>();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		public static bool hasRewardedVideo(CBLocation location)
		{
			return _cached.Contains(location) && !AdsStandIn.NoFill("chartboost");
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!hasRewardedVideo(location)) return;
			_cached.Remove(location);
			Debug.Log("[Chartboost] showing rewarded video at " + location);
			PlayerLoop.Later(() =>
			{
				if (!AdsStandIn.NoFill("chartboost") && didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
				if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
				// The SDK caches the next video by itself.
				Cache(location);
			});
		}

		internal static void Cache(CBLocation location)
		{
			if (CBExternal._started && !AdsStandIn.NoFill("chartboost")) _cached.Add(location);
			else Debug.Log("[Chartboost] no rewarded video to cache at " + location);
		}
	}
}
