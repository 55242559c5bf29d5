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
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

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
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void QuerySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
		internal static void QueryFailed(string e) { if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(e); }
		internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed(string e, int code) { if (purchaseFailedEvent != null) purchaseFailedEvent(e, code); }
		internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void ConsumeFailed(string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }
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
			StandInLater.Run(() =>
			{
				if (!_bound)
				{
					GoogleIABManager.QueryFailed("Billing service is not bound");
					return;
				}
				List<GoogleSkuInfo> infos = skus.Select(s => new GoogleSkuInfo { productId = s, title = s, type = "inapp" }).ToList();
				GoogleIABManager.QuerySucceeded(_owned.Where(p => skus.Contains(p.productId)).ToList(), infos);
			});
		}

		public static void purchaseProduct(string sku)
		{
			bool paid = _paid;
			StandInLater.Run(() =>
			{
				if (!paid)
				{
					Debug.Log("[GoogleIAB] purchase of " + sku + " refused: not paid");
					GoogleIABManager.PurchaseFailed("Purchase of " + sku + " refused: not paid", UserCanceled);
					return;
				}
				GooglePurchase purchase = new GooglePurchase
				{
					productId = sku,
					purchaseState = GooglePurchase.GooglePurchaseState.Purchased
				};
				_owned = _owned.Concat(new[] { purchase }).ToArray();
				GoogleIABManager.PurchaseSucceeded(purchase);
			});
		}

		public static void consumeProduct(string sku)
		{
			StandInLater.Run(() =>
			{
				GooglePurchase owned = _owned.FirstOrDefault(p => p.productId == sku);
				if (owned == null)
				{
					GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
					return;
				}
				_owned = _owned.Where(p => p != owned).ToArray();
				GoogleIABManager.ConsumeSucceeded(owned);
			});
		}
	}
}
