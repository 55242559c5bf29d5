using System;
using Fenvivan.Store;

namespace FenviVanScripts
{
    /// <summary>
    /// Restores the unlock-content purchase. The game has no locked content behind it, so there is
    /// nothing to give back.
    /// </summary>
    public class ELVOVEXStoreRestorationStrategyUnlockContent : SMPIRestorationStrategy
    {
        public String GetItemID()
        {
            return ELVOVEXStoreItemGameProviderCandyCrash._unlockContent;
        }

        public void PerformRestoration()
        {
        }
    }
}
