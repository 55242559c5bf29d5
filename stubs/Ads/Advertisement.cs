// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements: Advertisement, ShowOptions, ShowResult): rewarded videos.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Always true in this stub, whereas Unity Ads reports whether the running platform
		/// supports ads.
		/// </summary>
		public static bool isSupported
		{
			get { return true; }
		}

		private static bool _initialized;

		/// <summary>
		/// testMode is ignored in this stub.
		/// </summary>
		public static void Initialize(string gameId, bool testMode)
		{
			_initialized = !string.IsNullOrEmpty(gameId);
			Debug.Log("[UnityAds] " + (_initialized ? "initialized" : "not initialized: no game id"));
		}

		public static bool IsReady()
		{
			return _initialized && !AdsStandIn.NoFill("unityads");
		}

		/// <summary>
		/// placementId is ignored here, and the result is only ever Finished or Failed. Unity Ads
		/// can also report Skipped, which this stub never does.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			bool ready = IsReady();
			Debug.Log("[UnityAds] show" + (ready ? string.Empty : ": not ready"));
			PlayerLoop.Later(() =>
			{
				options.resultCallback(ready && IsReady() ? ShowResult.Finished : ShowResult.Failed);
			});
		}
	}
}
