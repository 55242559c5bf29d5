using System.Collections.Generic;

namespace Fenvivan.Store
{
    /// <summary>
    /// Requires to be implemented in order to get the conusme and non consumable product information.
    /// By adding the Item Product Identifier
    /// </summary>
    ///   
    public abstract class ELVOVEXStoreItemGameProvider
    {
        /// <summary>
        /// Both lists are filled by the subclass from inside the base constructor, before the
        /// subclass's own constructor body runs.
        /// </summary>
        protected List<string> _storeItemConsumable;
        protected List<string> _storeItemNonConsumable;
       
        
        /// <summary>
        /// The abstract PopulateStoreItem is called from the constructor, so an override must not
        /// rely on fields that the subclass constructor sets.
        /// </summary>
        public ELVOVEXStoreItemGameProvider()
        {
            this._storeItemConsumable = new List<string>();
            this._storeItemNonConsumable = new List<string>();
            
            this.PopulateStoreItem();
            
        }

        public List<string> GetItemsGameConsumableIdentifier()
        {
            return this._storeItemConsumable;
        }

        public List<string> GetItemsGameNonConsumableIdentifier()
        {
            return this._storeItemNonConsumable;
        }
        
        protected abstract void PopulateStoreItem();

    
    }
}
