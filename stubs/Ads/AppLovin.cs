// Stand-in for the AppLovin SDK's rewarded video calls and its listener component; events go to the named listener object, as the SDK's messages do.
using UnityEngine;

public static class AppLovin
{
	private static string _listenerName;
	private static bool _initialized;
	private static bool _loaded;

	public static void SetSdkKey(string sdkKey)
	{
		Debug.Log("[AppLovin] sdk key set");
	}

	public static void InitializeSdk()
	{
		_initialized = true;
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		_listenerName = gameObjectName;
	}

	public static void LoadRewardedInterstitial()
	{
		_loaded = _initialized && !AdsStandIn.NoFill("applovin");
		if (!_loaded) PlayerLoop.Later(() => Send("LOADREWARDEDFAILED"));
	}

	public static bool IsIncentInterstitialReady()
	{
		return _loaded && !AdsStandIn.NoFill("applovin");
	}

	public static void ShowRewardedInterstitial()
	{
		if (!IsIncentInterstitialReady()) return;
		// A shown ad is used up: the next one needs another LoadRewardedInterstitial.
		_loaded = false;
		Debug.Log("[AppLovin] showing rewarded video");
		PlayerLoop.Later(() =>
		{
			Send("DISPLAYEDREWARDED");
			Send("REWARDAPPROVEDINFO");
			Send("HIDDENREWARDED");
		});
	}

	private static void Send(string ev)
	{
		GameObject target = _listenerName == null ? null : GameObject.Find(_listenerName);
		AppLovinAdEventListener listener = target == null ? null : target.GetComponent<AppLovinAdEventListener>();
		if (listener != null) listener.onAppLovinEventReceived(ev);
	}
}

/// <summary>The component that receives AppLovin's ad events on the listener object.</summary>
public class AppLovinAdEventListener : MonoBehaviour
{
	public void onAppLovinEventReceived(string ev)
	{
		Debug.Log("[AppLovin] event " + ev);
	}
}
