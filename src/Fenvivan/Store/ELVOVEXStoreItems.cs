using System;
namespace Fenvivan.Store
{
    /// <summary>
    /// This object will be return after pull the items from Google server.
    /// It contains all the store information.
    /// </summary>
    ///
    public class ELVOVEXStoreItems
    {
        /// <summary>
        /// Plain data filled in by the DAO. The price is in micros, so 990000 equals 0.99 in
        /// priceCurrencyCode.
        /// </summary>
        public String title;
        public String price;
        public String type;
        public String description;
        public String productId;
        public String priceCurrencyCode;
        public long priceAmountMicros;
    }
}
