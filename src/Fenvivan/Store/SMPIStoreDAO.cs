using System;

namespace Fenvivan.Store
{
    /// <summary>
    /// Talks to the platform's billing; every answer comes back through the SMPIStoreEventDelegate.
    /// </summary>
    public interface SMPIStoreDAO
    {
        void InitWithStoreEventDelegate(SMPIStoreEventDelegate storeEventDelegate);

        void PullAllItems(ELVOVEXStoreItemGameProvider provider);

        void PerformPurchase(String itemId);

        void RestoreItems(String[] itemsID);
    }
}
