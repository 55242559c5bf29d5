/*
 * Wraps the AppLovin plugin behind IAdsSupport. InitializeSDK reads the SDK key and listener
 * object name from AdsManager's key set, starts the SDK and preloads a rewarded interstitial.
 * ShowRewardVideo plays one only when the readiness check passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdApplovinSupport : IAdsSupport
{
    AdsManager ads_manager = null;
    public void InitializeSDK() {
        ads_manager = AdsManager.Instance();

        string sdk_id = ads_manager.ads_key.adsKey.applovin_sdk.sdk_id;
        string gameobject_name = ads_manager.ads_key.adsKey.applovin_sdk.gameobject_name;

        AppLovin.SetSdkKey(sdk_id);
        AppLovin.InitializeSdk();
        AppLovin.SetUnityAdListener(gameobject_name);
        AppLovin.LoadRewardedInterstitial();
    }

    public bool RequestRewardVideo() {
        return AppLovin.IsIncentInterstitialReady();
    }

    public void ShowRewardVideo() {
        if (RequestRewardVideo()) {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    public ADVERTISE RequestRewardVideoSpecific() {
        return ADVERTISE.APPLOVIN;
    }
}
