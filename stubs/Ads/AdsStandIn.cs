// Stand-in helper shared by the ad network stand-ins: which networks report "no fill" (setting ADS_STANDIN_NOFILL or a test's call).
// A video that ends while its network is set to no fill ends unfinished (the SDK's failed or skipped answer).
using System;
using System.Collections.Generic;

public static class AdsStandIn
{
	private static HashSet<string> _noFill;
	// A plain flag, so a test world reset (statics back to first values) reads the setting again.
	private static bool _read;

	/// <summary>Stand-in only: makes a network (applovin, chartboost, unityads, vungle, adcolony, mopub) report no fill, or fill again.</summary>
	public static void SetNoFill(string network, bool noFill)
	{
		if (noFill) NoFillSet().Add(network.ToLowerInvariant());
		else NoFillSet().Remove(network.ToLowerInvariant());
	}

	internal static bool NoFill(string network)
	{
		return NoFillSet().Contains(network);
	}

	private static HashSet<string> NoFillSet()
	{
		if (!_read)
		{
			_read = true;
			string setting = Environment.GetEnvironmentVariable("ADS_STANDIN_NOFILL") ?? string.Empty;
			_noFill = new HashSet<string>();
			foreach (string name in setting.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) _noFill.Add(name.Trim().ToLowerInvariant());
		}
		return _noFill;
	}
}
