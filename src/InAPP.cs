/*
 * Drives in-app purchases through the OpenIAB plugin. On Start it reads the PreferedStore
 * preference, maps the seven game SKUs to store SKUs, and calls Init to start billing with options
 * for that store. Purchases are requested through StartPurchase, which passes through a coroutine
 * gated by two flags. _isInitialized is set only when the billing-supported event arrives.
 * _processingPayment blocks a second purchase until a purchase fails, a consume finishes or a
 * success is handled. A successful purchase credits the Shop and consumes the item so it can be
 * bought again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using OnePF;

public class InAPP : MonoBehaviour {
	/// <summary>
	/// Info label used by ShowLabel for errors. It is looked up in Awake only when a Shop exists in
	/// the scene.
	/// </summary>
	dfLabel _label;
	/// <summary>
	/// Set only after an inventory query succeeds with a non-null result.
	/// </summary>
	Inventory _inventory;
	bool _isInitialized;
	bool _processingPayment;
	Shop shop;
	
	void Awake()
	{
		shop = FindObjectOfType(typeof(Shop)) as Shop;
		if( shop != null ){
			// Searches every dfLabel in the scene and takes the first one named Info, or null if
			// none exists.
			_label = FindObjectsOfType(typeof(dfLabel)).Where (c => c.name == "Info").FirstOrDefault() as dfLabel;
		
		}
				
	}
	
	/// <summary>
	/// Handlers are attached here and removed as the same set in OnDisable, so a disabled component
	/// receives no billing events.
	/// </summary>
	void OnEnable( ) {
		// Listen to all events for illustration purposes
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
	}
	
	void OnDisable() {
		// Remove all event handlers
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceeded;
		OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
		OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
		OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
		OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
	}
	
	void Start () {
		int store = 0;
		// A missing preference is written as 0, so Init, which reads the same key, sees the same
		// value.
		if(PlayerPrefs.HasKey("PreferedStore")){
			store = PlayerPrefs.GetInt("PreferedStore");
		}else{
			store = 0;
			PlayerPrefs.SetInt("PreferedStore", store);
		}
		
		// Maps each of the seven iosmazecraft SKUs to an iosmazecraftsurvival store SKU, with
		// store constants chosen by the preference value. A value outside 0 to 3 maps nothing.
		switch(store){
			case 0:
			OpenIAB.mapSku("iosmazecraft_item1", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item1");
			OpenIAB.mapSku("iosmazecraft_item2", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item2");
			OpenIAB.mapSku("iosmazecraft_item3", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item3");
			OpenIAB.mapSku("iosmazecraft_item4", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item4");
			OpenIAB.mapSku("iosmazecraft_item5", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item5");
			OpenIAB.mapSku("iosmazecraft_item6", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item6");
			OpenIAB.mapSku("iosmazecraft_item7", OpenIAB_Android.STORE_GOOGLE, "iosmazecraftsurvival_item7");
			break;
			case 1:
			OpenIAB.mapSku("iosmazecraft_item1", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item1");
			OpenIAB.mapSku("iosmazecraft_item2", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item2");
			OpenIAB.mapSku("iosmazecraft_item3", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item3");
			OpenIAB.mapSku("iosmazecraft_item4", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item4");
			OpenIAB.mapSku("iosmazecraft_item5", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item5");
			OpenIAB.mapSku("iosmazecraft_item6", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item6");
			OpenIAB.mapSku("iosmazecraft_item7", OpenIAB_Android.STORE_AMAZON, "iosmazecraftsurvival_item7");
			break;
			case 2:
			OpenIAB.mapSku("iosmazecraft_item1", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item1");
			OpenIAB.mapSku("iosmazecraft_item2", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item2");
			OpenIAB.mapSku("iosmazecraft_item3", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item3");
			OpenIAB.mapSku("iosmazecraft_item4", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item4");
			OpenIAB.mapSku("iosmazecraft_item5", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item5");
			OpenIAB.mapSku("iosmazecraft_item6", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item6");
			OpenIAB.mapSku("iosmazecraft_item7", OpenIAB_Android.STORE_YANDEX, "iosmazecraftsurvival_item7");
			break;
			case 3:
			OpenIAB.mapSku("iosmazecraft_item1", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item1");
			OpenIAB.mapSku("iosmazecraft_item2", OpenIAB_Android.STORE_SLIDEME, "iosmazecraftsurvival_item2");
			OpenIAB.mapSku("iosmazecraft_item3", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item3");
			OpenIAB.mapSku("iosmazecraft_item4", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item4");
			OpenIAB.mapSku("iosmazecraft_item5", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item5");
			OpenIAB.mapSku("iosmazecraft_item6", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item6");
			OpenIAB.mapSku("iosmazecraft_item7", OpenIAB_Android.STORE_SAMSUNG, "iosmazecraftsurvival_item7");
			break;
		}
		


		Init();
	}
	
	/// <summary>
	/// Builds the plugin options and starts billing. It is called from Start, and again from
	/// GoToStores while billing is not initialized. The outcome arrives later through
	/// billingSupportedEvent or billingNotSupportedEvent.
	/// </summary>
	public void Init() {
	    var options = new Options();
		// Timeouts are in milliseconds: 20 * 1000 is 20 seconds for the inventory check, and 10 *
		// 1000 is 10 seconds for store discovery.
		options.checkInventoryTimeoutMs = 20 * 1000;
   	    options.discoveryTimeoutMs = 10 * 1000;
		options.checkInventory = false;
   	    options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
		
		int store = 0;
		if(PlayerPrefs.HasKey("PreferedStore")){
			store = PlayerPrefs.GetInt("PreferedStore");
		}else{
			store = 0;
			PlayerPrefs.SetInt("PreferedStore", store);
		}
		
		// The preferred and available lists both name only the store chosen by the preference
		// value. A value outside 0 to 3 leaves these options unset.
		switch(store){
			case 0:
				options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE };
				options.availableStoreNames = new [] { OpenIAB_Android.STORE_GOOGLE };
				options.storeKeys = new Dictionary<string, string> { {OpenIAB_Android.STORE_GOOGLE, "YOUR_GOOGLE_PLAY_PUBLIC_KEY"} };
				break;
			case 1:
				options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_AMAZON };
				options.availableStoreNames = new [] { OpenIAB_Android.STORE_AMAZON };
				options.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_AMAZON, String.Empty } };
				break;
			case 2:
				options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_YANDEX };
				options.availableStoreNames = new [] { OpenIAB_Android.STORE_YANDEX };
				options.storeKeys = new Dictionary<string, string> { { "com.yandex.store", String.Empty } };
				break;
			case 3:
				options.prefferedStoreNames = new [] { OpenIAB_Android.STORE_SAMSUNG };
				options.availableStoreNames = new [] { OpenIAB_Android.STORE_SAMSUNG };
				options.storeKeys = new Dictionary<string, string> { { OpenIAB_Android.STORE_SAMSUNG, String.Empty } };
				break;
		}

		OpenIAB.init(options);
	}

	/// <summary>
	/// Consumes item1 only when an inventory is held and it records a purchase of that SKU.
	/// </summary>
	private void ConsumeProduct() {
		if (_inventory != null && _inventory.HasPurchase("iosmazecraft_item1")) {
            OpenIAB.consumeProduct(_inventory.GetPurchase("iosmazecraft_item1"));
        }
	}
	
	/// <summary>
	/// Entry point for UI buttons such as MarketItem. The name is passed to OpenIAB.purchaseProduct
	/// unchanged.
	/// </summary>
	public void StartPurchase(String item){
		Debug.Log("InAppListener -> StartPurchase ==  "+ item);
		StartCoroutine(GoToStores(item));
	}

	/// <summary>
	/// Runs synchronously up to the yield, so the purchase request or the Init call happens in the
	/// same frame as StartPurchase. The branches are checked in order. If ready and idle, it sets
	/// _processingPayment and buys. If not initialized with a payment pending, it only logs. If
	/// merely not initialized, it retries Init, and the player must press again once billing is
	/// supported. If busy, it only logs.
	/// </summary>
	private IEnumerator GoToStores(String product){
		if( _isInitialized && !_processingPayment){
			Debug.Log("GoToStores buying product==  "+ product);
			_processingPayment = true;
			OpenIAB.purchaseProduct(product, String.Empty);
		}else if( !_isInitialized && _processingPayment){
			Debug.Log("Restrictions for store enabled! -> _processingPayment & !_isInitialized product==  "+ product);
		}else if( !_isInitialized ){
			Debug.Log("Restrictions for store enabled! -> !_isInitialized");
			Init();
		}else if( _processingPayment ){
			Debug.Log("Restrictions for store enabled! -> _processingPayment");
		}
		yield return null;
	}

	/// <summary>
	/// VerifyDeveloperPayload returns true, so every payload passes. Each of the seven SKUs is
	/// credited through Shop.AddGoldCoins and consumed at once so it can be bought again. An
	/// unknown SKU is neither credited nor consumed, but it still clears _processingPayment.
	/// </summary>
	void OnPurchaseSucceeded(Purchase purchase) {
		Debug.Log("InAPP-> OnPurchaseSucceeded");
		if (!VerifyDeveloperPayload(purchase.DeveloperPayload)) {
			return;	
		}
		
			Debug.Log("InAPP-> OnPurchaseSucceeded" + purchase.Sku);
			switch (purchase.Sku)
			{
		    	case "iosmazecraft_item1":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item2":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item3":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item4":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item5":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item6":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
				case "iosmazecraft_item7":
					shop.AddGoldCoins(purchase.Sku);
					OpenIAB.consumeProduct(purchase);
					Debug.Log("purchase productId: " + purchase.Sku);
				break;
			}
		

		Debug.Log("Purchased: " + purchase.ToString());
		_processingPayment = false;
	}

	/// <summary>
	/// The only place _isInitialized becomes true, and GoToStores refuses purchases until it does.
	/// </summary>
	void OnBillingSupported() {
		_isInitialized = true;
		Debug.Log("billingSupported");
	}

	/// <summary>
	/// _isInitialized stays false, so each later purchase attempt calls Init again.
	/// </summary>
	void OnBillingNotSupported(string error) {
		Debug.Log("billingNotSupported: " + error);
	}

	/// <summary>
	/// A null inventory is ignored, so any earlier one is kept.
	/// </summary>
	void OnQueryInventorySucceeded(Inventory inventory) {
		Debug.Log("queryInventorySucceeded: " + inventory);
		if (inventory != null) {
			_inventory = inventory;
		}
	}

	void OnQueryInventoryFailed(string error) {
		Debug.Log("queryInventoryFailed: " + error);
		// The only failure shown to the player; other failures are only logged.
		ShowLabel(error);
	}

	/// <summary>
	/// Clearing the flag lets the player try to buy again.
	/// </summary>
	void OnPurchaseFailed(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailed: " + errorMessage);
		_processingPayment = false;
	}

	void OnConsumePurchaseSucceeded(Purchase purchase) {
		Debug.Log("consumePurchaseSucceeded: " + purchase);
		_processingPayment = false;
	}

	void OnConsumePurchaseFailed(string error) {
		Debug.Log("consumePurchaseFailed: " + error);
		_processingPayment = false;
	}
	
	void OnTransactionRestored(string sku) {
		Debug.Log("Transaction restored: " + sku);
	}
	
	void OnRestoreSucceeded() {
		Debug.Log("Transactions restored successfully");
	}
	
	void OnRestoreFailed(string error) {
		Debug.Log("Transaction restore failed: " + error);
	}
	
	/// <summary>
	/// Releases the plugin's billing service when the app quits.
	/// </summary>
	void OnApplicationQuit() {
		OpenIAB.unbindService();
	}
	
	bool VerifyDeveloperPayload(string developerPayload) {
	    return true;
	}
	
	/// <summary>
	/// Does nothing without the Info label. Otherwise it prefixes the text with two newlines, makes
	/// the label visible, brings it to the front and plays the dfTweenGroup that must sit on the
	/// label's object.
	/// </summary>
	void ShowLabel(string text){
	    if(_label != null){
			_label.Text = "\n\n " + text;
			
			if(!_label.IsVisible){
				_label.IsVisible = true;
			}
			_label.BringToFront();
			_label.gameObject.GetComponent<dfTweenGroup>().Play();

		}
	}
}
