using System;

namespace Fenvivan.Store
{
    /// <summary>
    /// What to give back to the player when the store reports the item as owned.
    /// </summary>
    public interface SMPIRestorationStrategy
    {
        String GetItemID();

        void PerformRestoration();
    }
}
