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
        // Chartboost sends its callbacks to the GameObject with this exact name, so renaming that
        // object stops delivery.
        CBExternal.setGameObjectName("AdsManager");
        // Caches one rewarded video at the default location, which the ready check and show also
        // use.
        CBExternal.cacheRewardedVideo(CBLocation.Default);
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
