// Stand-in for the Vungle SDK (Vungle, VungleAndroid, AdFinishedEventArgs): rewarded videos, cached after init and again after each show.
using System;
using UnityEngine;

public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	private static bool _started;
	private static bool _cached;

	public static event Action onCachedAdAvailableEvent;
	public static event Action onAdEndedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	/// <summary>
	/// This stub ignores all three arguments, while Vungle applies them to the play, such as making
	/// it an incentivized view.
	/// </summary>
	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!_cached) return;
		_cached = false;
		Debug.Log("[Vungle] playing ad");
		PlayerLoop.Later(() =>
		{
			if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = !AdsStandIn.NoFill("vungle") });
			if (onAdEndedEvent != null) onAdEndedEvent();
			Cache();
		});
	}

	internal static void Start(string appId)
	{
		_started = !string.IsNullOrEmpty(appId);
		Debug.Log("[Vungle] " + (_started ? "initialized" : "not initialized: no app id"));
		Cache();
	}

	private static void Cache()
	{
		_cached = _started && !AdsStandIn.NoFill("vungle");
		if (_cached && onCachedAdAvailableEvent != null) onCachedAdAvailableEvent();
	}
}

public static class VungleAndroid
{
	public static void init(string appId)
	{
		Vungle.Start(appId);
	}
}
