/*
 * Wraps a store DAO for purchases, restores and catalogue pulls, and turns the DAO's callbacks
 * into static Action events that game code subscribes to. InitWithManager must run first. It
 * creates the restoration manager, the item list and the Android DAO, which is built from the
 * public key, so SetAndroidIAPPublicKey has to be called before it. It then registers this object
 * as the DAO's event delegate and the manager's ending delegate. Purchase and restore requests
 * show an optional waiting indicator, and their callbacks hide it. A restore runs in two stages:
 * the DAO reports the restored products, then the manager runs the matching strategies and calls
 * DidFinishAllRestoration here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace Fenvivan.Store
{
    public class ELVOVEXInAppPurchaseService : SMPIEndingRestorationDelegate, SMPIStoreEventDelegate
    {
        /// <summary>
        /// Each event starts with an empty delegate, so Invoke works with no subscribers. Because
        /// the events are static, subscribers are shared by every instance.
        /// </summary>
        public static Action OnCompletedRestoration = delegate { };
        public static Action OnFailedRestoration = delegate { };
        public static Action<ELVOVEXStoreItems> OnCompletedPurchasedItem = delegate { };
        public static Action<List<ELVOVEXStoreItems>> OnCompletedPulledItem = delegate { };
        public static Action OnFailedPulledItem = delegate { };
        public static Action OnCanceledPurchasedItem = delegate { };
        public static Action<String,int> OnFailedPurchasedItem = delegate { };
        
        private List<ELVOVEXStoreItems> _storeItems;

        /// <summary>
        /// PullItems sets this and both pull callbacks clear it. While a pull is pending, further
        /// PullItems calls are ignored.
        /// </summary>
        private bool _isPullingItems;
        private bool _isAllowDefaultWaitingScreen;

        private String _androidIAPPublicKey;
        private GameObject _blurBackground;

        private ELVOVEXStoreItemGameProvider _storeItemGameProvider;
        private SMPIStoreDAO _storeDAO;
        private ELVOVEXStoreRestorationManager _restorationManager;

        #region ELVOVEXInAppPurchaseService's Accessor

        public bool GetIsPullingItems()
        {
            return _isPullingItems;
        }

        public List<ELVOVEXStoreItems> GetStoreItems()
        {
            return _storeItems;
        }

        /// <summary>
        /// This scans the whole list and keeps the last match, so if two items share an id the
        /// later one wins. It returns null when the list is null or empty or when no productId
        /// equals ID; string Equals is case-sensitive.
        /// </summary>
        public ELVOVEXStoreItems GetStoreItemWithID(String ID)
        {
            ELVOVEXStoreItems storeItem = null;    
         
            if (_storeItems != null && _storeItems.Count>0)
            {
                for (int i = 0; i < _storeItems.Count; i++)
                {
                    if (_storeItems[i].productId.Equals(ID))
                    {
                        storeItem = _storeItems[i];
                    }

                }
            }
            
            return storeItem;
        }

        #endregion

        #region General Configuration

        public void SetBlurBackground(GameObject bg)
        {
            _blurBackground = bg;
        }

        public GameObject GetBlurBackground()
        {
            return _blurBackground;
        }

        public void SetAllowDefaultWaitingScreen(bool isAllow)
        {
            _isAllowDefaultWaitingScreen = isAllow;
        }

        public bool GetAllowDefaultWaitingScreen()
        {
            return _isAllowDefaultWaitingScreen;
        }
        #endregion

        #region Android Configuration

        public void SetAndroidIAPPublicKey(String key)
        {
            _androidIAPPublicKey = key;
        }

        public String GetAndroidIAPPublicKey()
        {
            return _androidIAPPublicKey;
        }

        public void SetELVOVEXStoreItemGameProvider(ELVOVEXStoreItemGameProvider provider)
        {
            _storeItemGameProvider = provider;
        }

        public ELVOVEXStoreItemGameProvider GetELVOVEXStoreItemGameProvider()
        {
            return _storeItemGameProvider;
        }

        public void SetSMPIStoreDAO(SMPIStoreDAO storeDao)
        {
            _storeDAO = storeDao;
        }

        public SMPIStoreDAO GetSMPIStoreDAO()
        {
            return _storeDAO;
        }

        #endregion

        #region RestorationConfiguration

        /// <summary>
        /// This forwards to _restorationManager, which exists only after InitWithManager, so the
        /// four restoration accessors need that call first.
        /// </summary>
        public void SetSMPIStoreRestorationStrategyProvider(SMPIStoreRestorationStrategyProvider provider)
        {
            _restorationManager.SetELVOVEXStoreRestorationStrategyProvider(provider);
        }

        public SMPIStoreRestorationStrategyProvider GetSMPIStoreRestorationStrategyProvider()
        {
            return _restorationManager.GetELVOVEXStoreRestorationStrategyProvider();
        }

        public List<SMPIRestorationStrategy> GetAllRestorationStrategy()
        {
            return _restorationManager.GetAllRestorationStrategies();
        }

        public SMPIEndingRestorationDelegate GetELVOVEXEndingRestorationDelegate()
        {
            return _restorationManager.GetSMPIEndingRestorationDelegate();
        }

        #endregion

        #region Setup instance configuration

        /// <summary>
        /// Any DAO set earlier through SetSMPIStoreDAO is replaced here, and the manager is new, so
        /// a strategy provider must be set after this call.
        /// </summary>
        public void InitWithManager()
        {
            _restorationManager = new ELVOVEXStoreRestorationManager();
            this._storeItems = new List<ELVOVEXStoreItems>();

            this._storeDAO = new ELVOVEXAndroidPrime31DAO(_androidIAPPublicKey);
            this._storeDAO.InitWithStoreEventDelegate(this);

            _restorationManager.SetSMPIEndingRestorationDelegate(this);
        }

        #endregion

        #region IAPService services

        public void PurchaseItem(String itemId)
        {
            ShowWaitingIndicator();
            this._storeDAO.PerformPurchase(itemId);
        }

        /// <summary>
        /// Only IDs that have a restoration strategy are requested. For example, strategies for "a"
        /// and "b" produce the array ["a", "b"]. The results come back in DidRestoreItemsCompleted
        /// or DidRestoreItemsFailed.
        /// </summary>
        public void RestoreItems()
        {
            ShowWaitingIndicator();
            
            Debug.Log("RestoreItem");
            List<SMPIRestorationStrategy> listStrategy = GetAllRestorationStrategy();
            String[] itemsID = new String[listStrategy.Count];

            for (int i = 0; i < itemsID.Length; i++)
            {
                itemsID[i] = listStrategy[i].GetItemID();
                Debug.Log("id " + itemsID[i]);

            }
            _storeDAO.RestoreItems(itemsID);
        }

        /// <summary>
        /// The provider passed in goes to the DAO. The one stored through
        /// SetELVOVEXStoreItemGameProvider is not used here.
        /// </summary>
        public void PullItems(ELVOVEXStoreItemGameProvider provider)
        {
            if (!_isPullingItems)
            {
                _isPullingItems = true;    
                this._storeDAO.PullAllItems(provider);
            }
        }

        #endregion

        #region SMPIEndingRestorationDelegate Method

        /// <summary>
        /// The restored list is not used. Subscribers are notified before the indicator is hidden.
        /// </summary>
        public void DidFinishAllRestoration(List<String> items)
        {
            OnCompletedRestoration.Invoke();
            StopWaitingIndicator();
        }

        public void DidFinishWithoutRestoring()
        {
            StopWaitingIndicator();
        }

        #endregion

        #region SMPIStoreEventDelegated Method
        
        public void DidPurchaseELVOVEXItem(ELVOVEXStoreItems item)
        {
            Debug.Log("Purchased item " + item.title);

            OnCompletedPurchasedItem.Invoke(item);
            StopWaitingIndicator();
        }

        /// <summary>
        /// The flag is cleared before the event fires, so an OnCompletedPulledItem handler can
        /// start another pull. The DAO's list becomes _storeItems.
        /// </summary>
        public void DidPulledItemsCompleted(List<ELVOVEXStoreItems> storeItems)
        {
            _isPullingItems = false;
            
            Debug.Log("Pull Items "+ storeItems.Count);
            for (int i = 0; i < storeItems.Count; i++)
            {
                Debug.Log("Store item "+ storeItems[i].title);
               
            }
            this._storeItems = storeItems;
            OnCompletedPulledItem.Invoke(storeItems);
        }
        
        public void DidPulledItemsFailed()
        {
            _isPullingItems = false;
            OnFailedPulledItem.Invoke();
        }

        public void DidCancelPurchased(String error)
        {
            Debug.Log("Cancel Purchased "+ error);
            OnCanceledPurchasedItem.Invoke();
            StopWaitingIndicator();
        }

        public void DidFailedPurchased(String error, int response)
        {
            Debug.Log("FailedPurchased "+ error);
            OnFailedPurchasedItem.Invoke(error,response);
            StopWaitingIndicator();
        }

        /// <summary>
        /// The products become an ID array, and the manager runs every strategy whose ID is in it,
        /// then calls DidFinishAllRestoration. That callback hides the indicator and raises
        /// OnCompletedRestoration before the indicator stop below. With an empty list no strategy
        /// runs, but the completion event still fires.
        /// </summary>
        public void DidRestoreItemsCompleted(List<ELVOVEXStoreItems> storeItems)
        {
           
            Debug.Log("Restore Purchased" + storeItems.Count);
            
            String[] items = new String[storeItems.Count];

            for (int i = 0; i < storeItems.Count; i++)
            {
                items[i] = storeItems[i].productId;
            }

            _restorationManager.SetItemsRestorationList(items);
            _restorationManager.StartRestoration();
            StopWaitingIndicator();
        }

        /// <summary>
        /// Unlike the other failure callbacks, this one hides the indicator before raising its
        /// event.
        /// </summary>
        public void DidRestoreItemsFailed()
        {
            Debug.Log("Restore Item Failed");
          
            StopWaitingIndicator();
            OnFailedRestoration.Invoke();
        }

        #endregion

        #region Private method

        /// <summary>
        /// This does nothing unless the default waiting screen is allowed. Without a blur
        /// background it only logs, but it still starts the small activity indicator.
        /// </summary>
        public void ShowWaitingIndicator()
        {
            if (_isAllowDefaultWaitingScreen)
            {
                if (_blurBackground == null)
                {
                    Debug.Log("Blur background is needed to avoid multiple transaction at the same time");
                }
                else
                {
                    _blurBackground.SetActive(true);
                }
                Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
                Handheld.StartActivityIndicator();
            }
        }
        /// <summary>
        /// This mirrors ShowWaitingIndicator: with the waiting screen disabled it does nothing, and
        /// the blur object is deactivated only if one was set.
        /// </summary>
        public void StopWaitingIndicator()
        {
            if (_isAllowDefaultWaitingScreen)
            {
                if (_blurBackground != null)
                {
                    _blurBackground.SetActive(false);
                }
                Handheld.StopActivityIndicator();
            }
        }
        #endregion

    }
}
