/*
 * Adapts Chartboost rewarded video to IAdsSupport. InitializeSDK reads the app id and signature
 * from AdsManager's keys, starts the SDK, caches a video at the default location and hooks two
 * static handlers. Those handlers turn the SDK's completion and dismissal events into the
 * listener's complete or failed actions. A shared flag makes one watched video report only
 * completion.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class AdChartboostSupport : IAdsSupport
{
    AdsManager ads_manager = null;
    public void InitializeSDK() {
        ads_manager = AdsManager.Instance();

        string app_id = ads_manager.ads_key.adsKey.chartboost_sdk.app_id;
        string app_signature = ads_manager.ads_key.adsKey.chartboost_sdk.app_signature;

        /// Initialize chartboost video sdks
        CBExternal.InitChartBoost(app_id, app_signature);
        // The native callback object name is fixed here, not read from the key set.
        CBExternal.setGameObjectName("AdsManager");
        CBExternal.cacheRewardedVideo(CBLocation.Default);
        Chartboost.didCompleteRewardedVideo += OnCompleteRewardedVideo;
        Chartboost.didDismissRewardedVideo += OnDismissRewardedVideo;
    }

    /// <summary>
    /// Set by a completed video, so its dismissal that follows is not reported as a failure.
    /// </summary>
    static bool is_video_completed = false;

    static void OnCompleteRewardedVideo(CBLocation location, int reward) {
        is_video_completed = true;
        if (AdsManagerEventlistener.OnChartboostVideoComplete != null) AdsManagerEventlistener.OnChartboostVideoComplete();
    }

    static void OnDismissRewardedVideo(CBLocation location) {
        // A complete followed by a dismiss reports complete only, and a dismiss with no complete
        // reports failed. The flag is cleared either way for the next video.
        if (!is_video_completed && AdsManagerEventlistener.OnChartboostVideoFailed != null) AdsManagerEventlistener.OnChartboostVideoFailed();
        is_video_completed = false;
    }

    public bool RequestRewardVideo() {
       return Chartboost.hasRewardedVideo(CBLocation.Default);
    }

    public void ShowRewardVideo() {
        if (RequestRewardVideo()) {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }
    }

    public ADVERTISE RequestRewardVideoSpecific() {
        return ADVERTISE.CHARTBOOST;
    }
}
