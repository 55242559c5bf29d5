/*
 * Adapts Vungle video to IAdsSupport and tracks readiness itself. The SDK's cached-ad event sets a
 * flag that RequestRewardVideo returns, and the ad-ended event clears it. InitializeSDK hooks
 * these handlers before starting the Android SDK with the app id from AdsManager's keys. A
 * finished event reports complete only for a completed view, and failed otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdVungleAdsSupport : IAdsSupport
{
    AdsManager ads_manager = null;

    bool is_reward_video_loaded = false;

    private void onCachedAdAvailableEvent() {
        is_reward_video_loaded = true;
    }

    private void onUnCachedAd() {
        is_reward_video_loaded = false;
    }

    private static void onAdFinishedEvent(AdFinishedEventArgs args) {
        if (args.IsCompletedView) {
            if (AdsManagerEventlistener.OnVungleVideoComplete != null) AdsManagerEventlistener.OnVungleVideoComplete();
        }
        else if (AdsManagerEventlistener.OnVungleVideoFailed != null) AdsManagerEventlistener.OnVungleVideoFailed();
    }

    public void InitializeSDK() {
        /// Initialize vungle video sdks
        Vungle.onCachedAdAvailableEvent += onCachedAdAvailableEvent;
        // Clearing on ad end means a second show is refused until the SDK reports a newly cached
        // ad.
        Vungle.onAdEndedEvent += onUnCachedAd;
        Vungle.onAdFinishedEvent += onAdFinishedEvent;

        ads_manager = AdsManager.Instance();

        string app_id = ads_manager.ads_key.adsKey.vunge_sdk.app_id;
        VungleAndroid.init(app_id);
    }

    public bool RequestRewardVideo() {
        return is_reward_video_loaded;
    }

    public void ShowRewardVideo() {
        if (RequestRewardVideo()) {
            Vungle.playAd(false, string.Empty, 6);
        }
    }

    public ADVERTISE RequestRewardVideoSpecific() {
        return ADVERTISE.VUGNLE;
    }
}
