// Stand-in for the OnePF in-app billing library: billing is supported, and every purchase is answered unpaid unless a test's own call makes the store pay.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

	public class Options
	{
		public int checkInventoryTimeoutMs;
		public int discoveryTimeoutMs;
		public bool checkInventory;
		public SearchStrategy storeSearchStrategy;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
		public const string STORE_AMAZON = "com.amazon.apps";
		public const string STORE_YANDEX = "com.yandex.store";
		public const string STORE_SAMSUNG = "com.samsung.apps";
		public const string STORE_SLIDEME = "com.slideme.sam.manager";
	}

	public class Purchase
	{
		public string Sku;
		public string DeveloperPayload;

		public override string ToString() { return "Purchase " + Sku; }
	}

	public class Inventory
	{
		readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

		public bool HasPurchase(string sku) { return purchases.ContainsKey(sku); }
		public Purchase GetPurchase(string sku) { return purchases[sku]; }
	}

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
		internal static void PurchaseSucceeded(Purchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
		internal static void PurchaseFailed(int code, string message) { purchaseFailedEvent?.Invoke(code, message); }
		internal static void ConsumeSucceeded(Purchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	}

	public static class OpenIAB
	{
		static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();

		/// <summary>Only a test's own call sets this; the store then takes payment for every purchase.</summary>
		internal static bool storePays;

		public static void mapSku(string sku, string storeName, string storeSku) { storeSkus[storeName + "/" + sku] = storeSku; }

		/// <summary>
		/// Ignores the options and raises billingSupportedEvent at once, inside the call, whereas
		/// OpenIAB sets up the store's billing service and reports support or its absence later
		/// through the event manager.
		/// </summary>
		public static void init(Options options) { OpenIABEventManager.BillingSupported(); }

		public static void purchaseProduct(string sku, string developerPayload)
		{
			if (!storePays)
			{
				OpenIABEventManager.PurchaseFailed(6, "The store took no payment for " + sku);
				return;
			}
			string gameSku = storeSkus.Where(pair => pair.Value == sku).Select(pair => pair.Key.Substring(pair.Key.IndexOf('/') + 1)).FirstOrDefault() ?? sku;
			OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = gameSku, DeveloperPayload = developerPayload });
		}

		/// <summary>
		/// Reports success at once without asking any store, whereas the library's consume can fail
		/// and raise consumePurchaseFailedEvent.
		/// </summary>
		public static void consumeProduct(Purchase purchase) { OpenIABEventManager.ConsumeSucceeded(purchase); }

		/// <summary>
		/// Does nothing here, while the library's call unbinds from the store's billing service.
		/// </summary>
		public static void unbindService() { }
	}
}
