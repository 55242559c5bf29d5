using System;
using System.Collections.Generic;
namespace Fenvivan.Store
{
    /// <summary>
    /// This object keep tracks and manages current strategies to be performed.
    /// It takes the restored product list and compared with the strategies given by
    /// the SMPIStoreRestorationStrategyProvider implementation.
    /// </summary>
    ///
    public class ELVOVEXStoreRestorationManager
    {
        /// <summary>
        /// Only the strategy provider decides which items can be restored. An item returned by the
        /// store with no strategy is skipped.
        /// </summary>
        private SMPIStoreRestorationStrategyProvider _restorationStrategyProvider;
        private SMPIEndingRestorationDelegate _endingRestorationDelegate;
      
        //restoredItemList keeps list of items.
        private List<String>_restoredItemList;

        #region ELVOVEXStoreRestorationManager's Accessor
        /// <summary>
        /// Sets the ELVOVEXStoreRestorationStrategyProvider object.
        /// </summary>
        /// <remarks>
        /// The ELVOVEXStoreRestorationStrategyProvider intance needs to be created perfectly and pass 
        /// into this method to make sure that this manager works together without no error.
        /// </remarks>
        /// <param name="provider">a current instance of ELVOVEXStoreRestorationStrategyProvider</param>
        ///
        public void SetELVOVEXStoreRestorationStrategyProvider(SMPIStoreRestorationStrategyProvider provider)
        {
            _restorationStrategyProvider = provider;
        }
        
        /// <summary>
        /// Gets the ELVOVEXStoreRestorationStrategyProvider object.  
        /// </summary>
        /// <remarks>
        /// This method retrieves the ELVOVEXStoreRestorationStrategyProvider object set from SetELVOVEXStoreRestorationStrategyProvider.
        /// If SetELVOVEXStoreRestorationStrategyProvider is not yet call. Default null will be return.
        /// </remarks>
        /// <returns>ELVOVEXStoreRestorationStrategyProvider</returns>
        public SMPIStoreRestorationStrategyProvider GetELVOVEXStoreRestorationStrategyProvider()
        {
            return this._restorationStrategyProvider;
        }

        public void SetSMPIEndingRestorationDelegate(SMPIEndingRestorationDelegate endingDelegate)
        {
            this._endingRestorationDelegate = endingDelegate;
        }

        public SMPIEndingRestorationDelegate GetSMPIEndingRestorationDelegate()
        {
            return this._endingRestorationDelegate;
        }

        public List<SMPIRestorationStrategy> GetAllRestorationStrategies()
        {
            return this._restorationStrategyProvider.GetRestorationStrategies();
        }
        #endregion
        /// <summary>
        /// Initialize is optional for the normal flow, because SetItemsRestorationList replaces the
        /// list. ShouldPerformStrategyForItem throws if neither one has run.
        /// </summary>
        public void Initialize()
        {
            _restoredItemList = new List<String>();
        }
        
        /// <summary>
        /// The array is copied into a new list, so later changes to the caller's array do not
        /// affect the restoration.
        /// </summary>
        public void SetItemsRestorationList(String[] itemsID)
        {
            _restoredItemList = new List<String>(itemsID);
            
        }
        
        public bool ShouldPerformStrategyForItem(String itemId)
        {
            if (_restoredItemList.Contains(itemId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each strategy runs at most once, in provider order, even when its ID appears more than
        /// once in the restored list. An exception from PerformRestoration skips
        /// DidFinishRestoration.
        /// </summary>
        public void StartRestoration()
        {
            UnityEngine.Debug.Log("Start Restoration");
            List<SMPIRestorationStrategy> listStrategies = GetAllRestorationStrategies();

            foreach (SMPIRestorationStrategy s in listStrategies)
            {
                if (ShouldPerformStrategyForItem(s.GetItemID()))
                {
                    UnityEngine.Debug.Log("Strategy to perform : " + s.GetItemID());
                    s.PerformRestoration();
                }
            }
            DidFinishRestoration();
        }

        /// <summary>
        /// The list is cleared, so a second StartRestoration runs nothing until a new list is set.
        /// The ending delegate must be set, or this call fails on null.
        /// </summary>
        public void DidFinishRestoration()
        {
            List<string> restoredItems = new List<string>(_restoredItemList);
            _restoredItemList.Clear();
            _endingRestorationDelegate.DidFinishAllRestoration(restoredItems);
            UnityEngine.Debug.Log("Finish Restoration");
        }
    }
}
