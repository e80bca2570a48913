// Stand-in for the OnePF billing plug-in (not rebuilt): the store answers unpaid unless a test says otherwise.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public class Purchase
	{
		public string Sku { get; private set; }

		public Purchase(string sku)
		{
			Sku = sku;
		}
	}

	public class Inventory
	{
		internal readonly List<Purchase> Purchases = new List<Purchase>();

		// A copy: callers consume purchases while walking the list.
		public List<Purchase> GetAllPurchases()
		{
			return new List<Purchase>(Purchases);
		}
	}

	public class Options
	{
		public bool checkInventory;
		public Dictionary<string, string> storeKeys;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

#pragma warning disable CS0067 // some events are raised only by a real store
	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action restoreSucceededEvent;
		public static event Action<string> restoreFailedEvent;

		internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
		internal static void QueryInventorySucceeded(Inventory i) { queryInventorySucceededEvent?.Invoke(i); }
		internal static void PurchaseSucceeded(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
		internal static void PurchaseFailed(int code, string reason) { purchaseFailedEvent?.Invoke(code, reason); }
		internal static void ConsumeSucceeded(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
		internal static void ConsumeFailed(string reason) { consumePurchaseFailedEvent?.Invoke(reason); }
		internal static void RestoreSucceeded() { restoreSucceededEvent?.Invoke(); }
	}

	public static class OpenIAB
	{
		public const int ERROR_NOT_PAID = 6;

		// For tests only: makes the store take payment.
		public static bool TakesPayment;

		// storeName -> (sku -> storeSku)
		public static readonly Dictionary<string, Dictionary<string, string>> SkuMap = new Dictionary<string, Dictionary<string, string>>();

		private static readonly Inventory inventory = new Inventory();

		/// <summary>
		/// Options are ignored and billing is reported supported at once, inside this call; the
		/// real plug-in answers only after asking the store.
		/// </summary>
		public static void init(Options options)
		{
			OpenIABEventManager.BillingSupported();
		}

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			if (!SkuMap.ContainsKey(storeName))
				SkuMap[storeName] = new Dictionary<string, string>();
			SkuMap[storeName][sku] = storeSku;
		}

		/// <summary>
		/// The answer is raised synchronously, inside this call, and neither the payload nor a SKU
		/// mapped with mapSku is used; on the real plug-in the result arrives later through these
		/// events.
		/// </summary>
		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!TakesPayment)
			{
				OpenIABEventManager.PurchaseFailed(ERROR_NOT_PAID, "The store did not take payment");
				return;
			}
			var purchase = new Purchase(sku);
			inventory.Purchases.Add(purchase);
			OpenIABEventManager.PurchaseSucceeded(purchase);
		}

		public static void consumeProduct(Purchase purchase)
		{
			if (inventory.Purchases.Remove(purchase))
				OpenIABEventManager.ConsumeSucceeded(purchase);
			else
				OpenIABEventManager.ConsumeFailed("The purchase is not in the inventory");
		}

		public static void queryInventory()
		{
			OpenIABEventManager.QueryInventorySucceeded(inventory);
		}

		/// <summary>
		/// Reports success without raising transactionRestoredEvent for any purchase.
		/// </summary>
		public static void restoreTransactions()
		{
			OpenIABEventManager.RestoreSucceeded();
		}
	}
}
