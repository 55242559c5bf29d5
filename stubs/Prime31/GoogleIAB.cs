// Stand-in for Prime31's Google in-app billing plugin (GoogleIAB, GoogleIABManager events, GooglePurchase, GoogleSkuInfo).
// Nothing is ever paid here: a purchase is refused as unpaid unless a test itself calls GoogleIAB.StandInAnswerPaid(true).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased }

		public string productId;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo
	{
		public string title;
		public string price;
		public string type;
		public string description;
		public string productId;
		public string priceCurrencyCode;
		public long priceAmountMicros;
	}

	public static class GoogleIABManager
	{
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class GoogleIAB
	{
		private const int UserCanceled = 1;
		// Replaced, never changed in place, so a test world's reset of statics brings back the empty first value.
		private static GooglePurchase[] _owned = new GooglePurchase[0];
		private static bool _bound;
		private static bool _paid;

		/// <summary>Stand-in only, for tests: makes the store answer purchases as paid (true) or refuse them as unpaid (false, the default).</summary>
		public static void StandInAnswerPaid(bool paid)
		{
			_paid = paid;
		}

		public static void init(string publicKey)
		{
			_bound = !string.IsNullOrEmpty(publicKey);
			Debug.Log("[GoogleIAB] " + (_bound ? "billing service bound" : "billing not supported: no public key"));
		}

		public static void queryInventory(string[] skus)
		{
			PlayerLoop.Later(() =>
			{
				if (!_bound)
				{
					GoogleIABManager.queryInventoryFailedEvent?.Invoke("Billing service is not bound");
					return;
				}
				List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s, title = s, type = "inapp" }).ToList();
				GoogleIABManager.queryInventorySucceededEvent?.Invoke(_owned.Where(p => skus.Contains(p.productId)).ToList(), infos);
			});
		}

		public static void purchaseProduct(string sku)
		{
			bool paid = _paid;
			PlayerLoop.Later(() =>
			{
				if (!paid)
				{
					Debug.Log("[GoogleIAB] purchase of " + sku + " refused: not paid");
					GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase of " + sku + " refused: not paid", UserCanceled);
					return;
				}
				GooglePurchase purchase = new GooglePurchase
				{
					productId = sku,
					purchaseState = GooglePurchase.GooglePurchaseState.Purchased
				};
				_owned = _owned.Concat(new[] { purchase }).ToArray();
				GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
			});
		}

		public static void consumeProduct(string sku)
		{
			PlayerLoop.Later(() =>
			{
				GooglePurchase owned = _owned.FirstOrDefault(p => p.productId == sku);
				if (owned == null)
				{
					GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);
					return;
				}
				_owned = _owned.Where(p => p != owned).ToArray();
				GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(owned);
			});
		}
	}
}
