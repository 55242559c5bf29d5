using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdUnityAdsSupport : IAdsSupport
{
    AdsManager admanager = null;

    public void InitializeSDK() {
        admanager = AdsManager.Instance();

        if (Advertisement.isSupported) {
            string app_id = admanager.ads_key.adsKey.unity_ads_sdk.ads_id;

            /// Initialize unity ads and unity videos
            Advertisement.Initialize(app_id, false);
        }
#if UNITY_ANDROID
#else
        else {
            Debug.Log("Platform not supported");
        }
#endif
    }

    public bool RequestRewardVideo() {
        return Advertisement.IsReady();
    }

    public void ShowRewardVideo() {
        if (RequestRewardVideo()) {

            bool finished = true;

            Advertisement.Show(string.Empty, new ShowOptions
            {
                resultCallback = result =>
                {
                    switch (result) {
                        case UnityEngine.Advertisements.ShowResult.Finished:
                            finished = true;
                            AdsManagerEventlistener.OnUnityadsVideoComplate();
                            break;
                        case UnityEngine.Advertisements.ShowResult.Failed:
                            finished = false;
                            break;
                        case UnityEngine.Advertisements.ShowResult.Skipped:
                            finished = false;
                            break;
                    }

                    if (!finished) {
                        AdsManagerEventlistener.OnUnityadsVideoFailed();
                    }

                }
            });
        }
    }

    public ADVERTISE RequestRewardVideoSpecific() {
        return ADVERTISE.UNITYADS;
    }
}
