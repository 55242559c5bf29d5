using UnityEngine;

namespace Fenvivan.Advertise
{
    /// <summary>
    /// The interstitial network: keeps one interstitial loaded and shows it on demand.
    /// </summary>
    public class ELVOVEXMopubService : MonoBehaviour
    {
        private const string INTERSTITIAL_AD_UNIT_ID = "MOPUB_ANDROID_INTERSTITIAL_ID";

        void Start()
        {
            MoPub.InitializeSdk(INTERSTITIAL_AD_UNIT_ID);
            MoPubManager.OnInterstitialDismissedEvent += OnInterstitialDismissed;
            MoPub.RequestInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
        }

        /// <summary>
        /// Loads the next one as soon as the shown one is closed.
        /// </summary>
        void OnInterstitialDismissed(string adUnitId)
        {
            MoPub.RequestInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
        }

        /// <summary>
        /// Shows the loaded interstitial; with none loaded, asks for one for the next time.
        /// </summary>
        public void ShowInterstitial()
        {
            if (MoPub.IsInterstitialReady(INTERSTITIAL_AD_UNIT_ID))
            {
                MoPub.ShowInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
            }
            else
            {
                MoPub.RequestInterstitialAd(INTERSTITIAL_AD_UNIT_ID);
            }
        }
    }
}
