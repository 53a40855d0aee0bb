// Stand-in for OnePF.OpenIAB (OpenIAB, the in-app billing SDK): a store that answers unpaid. Init
// succeeds (billing supported), a query lists the products asked for (priced by SkuDetails' table) and
// the purchases not yet consumed, and a purchase fails as cancelled by the user. Only a test's own call to
// TestAllowNextPurchase(sku) lets one purchase of that product succeed. Answers come as
// OpenIABEventManager events on a later frame, as the store's do.
using System.Collections.Generic;

namespace OnePF
{
	public static class OpenIAB
	{
		// The store's answer to a purchase nobody paid for (OpenIAB's IABHELPER_USER_CANCELLED).
		private const int UserCancelled = -1005;

		private static bool initialised;
		private static readonly List<string> allowedPurchases = new List<string>();
		private static readonly List<Purchase> owned = new List<Purchase>();

		/// <summary>
		/// For tests only: the next purchase of this product succeeds, once. Nothing in the game calls it.
		/// </summary>
		public static void TestAllowNextPurchase(string sku)
		{
			allowedPurchases.Add(sku);
		}

		public static void init(Options options)
		{
			initialised = true;
			OpenIABEventManager.Post(OpenIABEventManager.RaiseBillingSupported);
		}

		public static void setGameUserId(string id)
		{
		}

		public static void setEmail(string email)
		{
		}

		public static void queryInventory(string[] skus)
		{
			if (!initialised)
			{
				OpenIABEventManager.Post(() => OpenIABEventManager.RaiseQueryInventoryFailed("Billing is not initialised"));
				return;
			}
			var details = new List<SkuDetails>();
			foreach (string sku in skus)
			{
				details.Add(new SkuDetails(sku));
			}
			var inventory = new Inventory(details, owned);
			OpenIABEventManager.Post(() => OpenIABEventManager.RaiseQueryInventorySucceeded(inventory));
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!initialised)
			{
				OpenIABEventManager.Post(() => OpenIABEventManager.RaisePurchaseFailed(UserCancelled, "Billing is not initialised"));
				return;
			}
			if (!allowedPurchases.Remove(sku))
			{
				OpenIABEventManager.Post(() => OpenIABEventManager.RaisePurchaseFailed(UserCancelled, "User canceled"));
				return;
			}
			var purchase = new Purchase(sku, developerPayload);
			owned.Add(purchase);
			OpenIABEventManager.Post(() => OpenIABEventManager.RaisePurchaseSucceeded(purchase));
		}

		public static void consumeProduct(Purchase purchase)
		{
			if (!owned.Remove(purchase))
			{
				OpenIABEventManager.Post(() => OpenIABEventManager.RaiseConsumePurchaseFailed("Item not owned"));
				return;
			}
			OpenIABEventManager.Post(() => OpenIABEventManager.RaiseConsumePurchaseSucceeded(purchase));
		}
	}
}
