/*
 * Holds ad settings filled from downloaded JSON by Newtonsoft.Json. Fields absent from that JSON
 * keep these initializer values: ads off, three arrivals per screen, and 10 gems.
 */
namespace Fenvivan.AppConfiguration { 
	public class ELVOVEXAppConfigurationData
	{
		public bool isBannerEnabled = false;
		public bool isEnabledInterstitialHomeScreen = false;
		public bool isEnabledInterstitialMapScreen = false;
		public bool isEnabledInterstitialGameOver = false;

		// Home Screen
		public int numArriveHomeBeforeDisplayInterstitial = 3;

		//Map Screen
		public int numArriveMapBeforeDisplayInterstitial = 3;

		//Game Over Screen
		public int numArriveGameOverBeforeDialplayInterstitial = 3;

		public int defaultGem = 10;
	}
}
