using Fenvivan.AppConfiguration;

namespace Fenvivan.Advertise
{
    /// <summary>
    /// Decides when an interstitial is shown, following the app configuration.
    /// </summary>
    public class ELVOVEXInterstialSystem
    {
        private int _arriveHomeCounter = 0;

        /// <summary>
        /// Counts arrivals at the home screen and shows an interstitial on every
        /// numArriveHomeBeforeDisplayInterstitial-th one, when the configuration enables it and the
        /// player has not removed ads.
        /// </summary>
        public void ShowInterstitialAtHome()
        {
            _arriveHomeCounter++;
            ELVOVEXGameData gameData = ELVOVEXGameData.Instance;
            ELVOVEXAppConfigurationData config = gameData.appConfigurationData;
            if (!config.isEnabledInterstitialHomeScreen || gameData.IsRemoveAds || config.numArriveHomeBeforeDisplayInterstitial <= 0)
            {
                return;
            }
            if (_arriveHomeCounter % config.numArriveHomeBeforeDisplayInterstitial == 0)
            {
                ELVOVEXGameSystem.Instance._mopubService.ShowInterstitial();
            }
        }
    }
}
