/*
 * Adapts AdColony's V4VC rewarded video to IAdsSupport for a single zone. InitializeSDK reads the
 * zone and app ids from AdsManager's keys, configures the SDK with that one zone, and installs a
 * static result handler that maps success to the complete action and anything else to failed.
 * Availability checks and playback both use the stored zone id, which stays empty until
 * InitializeSDK runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdcolonySupport : IAdsSupport
{
    AdsManager ads_manager = null;

    string zone_id = string.Empty;
    string app_id = string.Empty;
    string version = "1.1";
    /// <summary>
    /// Holds exactly one entry, filled from zone_id during InitializeSDK.
    /// </summary>
    string[] zone_ids = new string[1];

    private bool IsNullOrEmpty(string arg1, string arg2) {
        return string.IsNullOrEmpty(arg1) || string.IsNullOrEmpty(arg2);
    }

    private static void OnV4VCResult(bool success, string name, int amount) {
        if (success) {
            if (AdsManagerEventlistener.OnAdcolonyVideoComplete != null) AdsManagerEventlistener.OnAdcolonyVideoComplete();
        }
        else if (AdsManagerEventlistener.OnAdcolonyVideoFailed != null) AdsManagerEventlistener.OnAdcolonyVideoFailed();
    }

    public void InitializeSDK() {
        ads_manager = AdsManager.Instance();

        zone_id = ads_manager.ads_key.adsKey.adcolony_sdk.zone_id;
        app_id = ads_manager.ads_key.adsKey.adcolony_sdk.app_id;

        zone_ids[0] = zone_id;

        AdColony.Configure(version, app_id, zone_ids);
        AdColony.OnV4VCResult = OnV4VCResult;
    }

    public bool RequestRewardVideo() {
        return AdColony.IsV4VCAvailable(zone_id);
    }

    public void ShowRewardVideo() {
        if (RequestRewardVideo()) {
            AdColony.ShowV4VC(false, zone_id);
        }
    }

    public ADVERTISE RequestRewardVideoSpecific() {
        return ADVERTISE.ADCOLONY;
    }
}
