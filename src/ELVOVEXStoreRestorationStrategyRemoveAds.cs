using System;
using Fenvivan.Store;

namespace FenviVanScripts
{
    /// <summary>
    /// A restored remove-ads purchase turns the ads off again.
    /// </summary>
    public class ELVOVEXStoreRestorationStrategyRemoveAds : SMPIRestorationStrategy
    {
        public String GetItemID()
        {
            return ELVOVEXStoreItemGameProviderCandyCrash._removeAds;
        }

        public void PerformRestoration()
        {
            ELVOVEXGameData.Instance.IsRemoveAds = true;
        }
    }
}
