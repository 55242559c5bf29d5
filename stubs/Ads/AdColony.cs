// Stand-in for the AdColony SDK (AdColony: Configure, V4VC rewarded videos and their result handler).
using UnityEngine;

public static class AdColony
{
	/// <summary>
	/// This stub always passes an empty name and 0 as the amount. AdColony passes the zone's reward
	/// currency name and amount.
	/// </summary>
	public static System.Action<bool, string, int> OnV4VCResult;

	private static string[] _zones = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
		_zones = string.IsNullOrEmpty(appId) || zoneIds == null ? new string[0] : zoneIds;
		Debug.Log("[AdColony] configured " + _zones.Length + " zone(s)");
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return !string.IsNullOrEmpty(zoneId) && System.Array.IndexOf(_zones, zoneId) >= 0 && !AdsStandIn.NoFill("adcolony");
	}

	/// <summary>
	/// popup is ignored in this stub. In AdColony, true shows a confirmation popup before the
	/// video.
	/// </summary>
	public static bool ShowV4VC(bool popup, string zoneId)
	{
		if (!IsV4VCAvailable(zoneId)) return false;
		Debug.Log("[AdColony] showing V4VC video in zone " + zoneId);
		PlayerLoop.Later(() =>
		{
			if (OnV4VCResult != null) OnV4VCResult(!AdsStandIn.NoFill("adcolony"), string.Empty, 0);
		});
		return true;
	}
}
