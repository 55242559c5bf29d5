using System;
using System.Collections.Generic;

namespace Fenvivan.Store
{
    /// <summary>
    /// Receives the results of the SMPIStoreDAO's pull, purchase and restore calls.
    /// </summary>
    public interface SMPIStoreEventDelegate
    {
        void DidPurchaseELVOVEXItem(ELVOVEXStoreItems item);

        void DidPulledItemsCompleted(List<ELVOVEXStoreItems> storeItems);

        void DidPulledItemsFailed();

        void DidCancelPurchased(String error);

        void DidFailedPurchased(String error, int response);

        void DidRestoreItemsCompleted(List<ELVOVEXStoreItems> storeItems);

        void DidRestoreItemsFailed();
    }
}
