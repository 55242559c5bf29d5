// Stand-in for the MoPub SDK (MoPub, MoPubManager events): interstitial ads, which only log here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MoPubManager
{
	public static Action<string> OnInterstitialDismissedEvent;
}

public static class MoPub
{
	private static readonly HashSet<string> _loaded = new HashSet<string>();

	public static void InitializeSdk(string adUnitId)
	{
		Debug.Log("[MoPub] initialized with ad unit " + adUnitId);
	}

	public static void RequestInterstitialAd(string adUnitId)
	{
		// This stub raises no loaded or failed event, unlike MoPub, which reports both through
		// MoPubManager, so readiness shows only through IsInterstitialReady.
		PlayerLoop.Later(() =>
		{
			if (string.IsNullOrEmpty(adUnitId) || AdsStandIn.NoFill("mopub"))
			{
				Debug.Log("[MoPub] no interstitial for " + adUnitId);
				return;
			}
			_loaded.Add(adUnitId);
		});
	}

	public static bool IsInterstitialReady(string adUnitId)
	{
		return adUnitId != null && _loaded.Contains(adUnitId);
	}

	public static void ShowInterstitialAd(string adUnitId)
	{
		if (adUnitId == null || !_loaded.Remove(adUnitId)) return;
		Debug.Log("[MoPub] showing interstitial " + adUnitId);
		PlayerLoop.Later(() => MoPubManager.OnInterstitialDismissedEvent?.Invoke(adUnitId));
	}
}
