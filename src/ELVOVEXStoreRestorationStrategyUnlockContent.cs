using System;
using Fenvivan.Store;
using UnityEngine;

namespace FenviVanScripts
{
    /// <summary>
    /// Restores the unlock-content purchase. The game has no locked content behind it, so restoring
    /// it only reports the item.
    /// </summary>
    public class ELVOVEXStoreRestorationStrategyUnlockContent : SMPIRestorationStrategy
    {
        public String GetItemID()
        {
            return ELVOVEXStoreItemGameProviderCandyCrash._unlockContent;
        }

        public void PerformRestoration()
        {
            Debug.Log("Restored " + GetItemID());
        }
    }
}
