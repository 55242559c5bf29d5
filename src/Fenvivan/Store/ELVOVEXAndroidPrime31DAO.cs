/*
 * Connects Prime31's GoogleIAB to the store's interfaces. The constructor subscribes to
 * GoogleIABManager's events before init. Each event handler then turns Google's answer into one
 * call on the SMPIStoreEventDelegate, so InitWithStoreEventDelegate must run before any answer
 * arrives. PullAllItems keeps the item provider, and OnPurchaseSucceeded uses it to tell
 * consumables apart, so a purchase should come after a pull. The pulled SKUs are cached in
 * _storeItems, where GetStoreItem finds them when a purchase or restore is reported.
 */
using System;
using System.Collections.Generic;
using Prime31;

namespace Fenvivan.Store
{
    /// <summary>
    /// Google Play billing through Prime31's GoogleIAB. Every result is reported to the
    /// SMPIStoreEventDelegate. Google has no restore call, so a restore queries the inventory and
    /// reports the owned purchases.
    /// </summary>
    public class ELVOVEXAndroidPrime31DAO : SMPIStoreDAO
    {
        // Google's and IabHelper's answers when the player closes the purchase screen; any other error.
        const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
        const int IABHELPER_USER_CANCELLED = -1005;
        const int IABHELPER_UNKNOWN_ERROR = -1008;

        private SMPIStoreEventDelegate _storeEventDelegate;
        private ELVOVEXStoreItemGameProvider _storeItemGameProvider;
        private List<ELVOVEXStoreItems> _storeItems = new List<ELVOVEXStoreItems>();
        // A restore and a pull both query the inventory; this tells their answers apart.
        private bool _isRestoring;

        public ELVOVEXAndroidPrime31DAO(String publicKey)
        {
            // The handlers are attached before GoogleIAB.init, so no answer the plugin raises
            // after init is missed.
            GoogleIABManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
            GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
            GoogleIABManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;

            GoogleIAB.init(publicKey);
        }

        public void InitWithStoreEventDelegate(SMPIStoreEventDelegate storeEventDelegate)
        {
            _storeEventDelegate = storeEventDelegate;
        }

        public void PullAllItems(ELVOVEXStoreItemGameProvider provider)
        {
            _storeItemGameProvider = provider;
            // Consumable ids come first, then non-consumable ones. Both kinds go in one query, so
            // the single answer carries the details of every item.
            List<String> skus = new List<String>(provider.GetItemsGameConsumableIdentifier());
            skus.AddRange(provider.GetItemsGameNonConsumableIdentifier());
            GoogleIAB.queryInventory(skus.ToArray());
        }

        public void PerformPurchase(String itemId)
        {
            GoogleIAB.purchaseProduct(itemId);
        }

        public void RestoreItems(String[] itemsID)
        {
            // The flag is set before the query starts, so the answer to this query takes the
            // restore branch in the handlers below.
            _isRestoring = true;
            GoogleIAB.queryInventory(itemsID);
        }

        void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            // In the restore branch the SKU list is not read, so _storeItems still holds the last
            // pull. GetStoreItem then gives full details only for items that pull cached.
            if (_isRestoring)
            {
                _isRestoring = false;
                List<ELVOVEXStoreItems> restoredItems = new List<ELVOVEXStoreItems>();
                foreach (GooglePurchase purchase in purchases)
                {
                    // Only purchases in the Purchased state are reported as restored. Other states
                    // are skipped.
                    if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                    {
                        restoredItems.Add(GetStoreItem(purchase.productId));
                    }
                }
                _storeEventDelegate.DidRestoreItemsCompleted(restoredItems);
                return;
            }

            // A new list replaces the cache, so an item missing from this answer is no longer
            // found by GetStoreItem.
            _storeItems = new List<ELVOVEXStoreItems>();
            foreach (GoogleSkuInfo sku in skus)
            {
                ELVOVEXStoreItems item = new ELVOVEXStoreItems();
                item.title = sku.title;
                item.price = sku.price;
                item.type = sku.type;
                item.description = sku.description;
                item.productId = sku.productId;
                item.priceCurrencyCode = sku.priceCurrencyCode;
                // Google gives the price in millionths of the currency unit: 990000 stands for
                // 0.99.
                item.priceAmountMicros = sku.priceAmountMicros;
                _storeItems.Add(item);
            }
            _storeEventDelegate.DidPulledItemsCompleted(_storeItems);
        }

        void OnQueryInventoryFailed(String error)
        {
            if (_isRestoring)
            {
                _isRestoring = false;
                _storeEventDelegate.DidRestoreItemsFailed();
            }
            else
            {
                _storeEventDelegate.DidPulledItemsFailed();
            }
        }

        /// <summary>
        /// A consumable is consumed first, so it can be bought again; it counts as purchased once
        /// the consumption succeeds.
        /// </summary>
        void OnPurchaseSucceeded(GooglePurchase purchase)
        {
            // _storeItemGameProvider is set only in PullAllItems, so this check depends on a pull
            // having run first.
            if (_storeItemGameProvider.GetItemsGameConsumableIdentifier().Contains(purchase.productId))
            {
                GoogleIAB.consumeProduct(purchase.productId);
            }
            else
            {
                _storeEventDelegate.DidPurchaseELVOVEXItem(GetStoreItem(purchase.productId));
            }
        }

        void OnPurchaseFailed(String error, int response)
        {
            // Either code means the player closed the purchase screen: 1 comes from Google, -1005
            // from IabHelper. Any other code, such as -1008, is passed on unchanged as a failure.
            if (response == BILLING_RESPONSE_RESULT_USER_CANCELED || response == IABHELPER_USER_CANCELLED)
            {
                _storeEventDelegate.DidCancelPurchased(error);
            }
            else
            {
                _storeEventDelegate.DidFailedPurchased(error, response);
            }
        }

        void OnConsumePurchaseSucceeded(GooglePurchase purchase)
        {
            _storeEventDelegate.DidPurchaseELVOVEXItem(GetStoreItem(purchase.productId));
        }

        void OnConsumePurchaseFailed(String error)
        {
            // The consume failure event carries no response code, so the unknown-error code -1008
            // is reported in its place.
            _storeEventDelegate.DidFailedPurchased(error, IABHELPER_UNKNOWN_ERROR);
        }

        /// <summary>
        /// The pulled item with this id, or an item holding only the id when it was not pulled.
        /// </summary>
        ELVOVEXStoreItems GetStoreItem(String productId)
        {
            // This is a linear search by product id, and the first match is returned.
            foreach (ELVOVEXStoreItems item in _storeItems)
            {
                if (item.productId == productId)
                {
                    return item;
                }
            }
            ELVOVEXStoreItems storeItem = new ELVOVEXStoreItems();
            storeItem.productId = productId;
            return storeItem;
        }
    }
}
