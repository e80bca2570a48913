/*
 * Initializes OpenIAB with inventory checking and the Google store key on Start, and while enabled
 * listens to billing, inventory, purchase, consume and restore events. When billing is supported
 * it queries the inventory and sends every purchase it holds to be consumed. Failures and
 * successes are shown to the user as single-button dialogs, with a fallback message when the store
 * reason is empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using OnePF;

public class PurchaseEvents : MonoBehaviour
{
	private static Action<bool> onDoNotShowIntroPopup;
	private static Action<bool> onMoreGames;
	private static Action<bool> onNoAds;
	private static Action<bool> onAppShare;
	private static Action<bool> onAppRate;
	private static Action<bool> onUpdateStoreInventory;


	// ALWAYS use the proper SKU for the GooglePlay store
	public static string InAppPurchaseStoreName
	{
		// Product uses this name when mapping each SKU, so every product is registered for the
		// Google Play store.
		get { return OpenIAB_Android.STORE_GOOGLE; }
	}

	void Start()
	{
		var options = new Options
		{
			checkInventory = true,
			storeKeys = new Dictionary<string, string>
			{
				{OpenIAB_Android.STORE_GOOGLE, "GOOGLE_PLAY_PUBLIC_KEY_PLACEHOLDER"},
			}
		};

		// Start runs after OnEnable, so the event subscriptions are already in place when init can
		// raise billing events.
		OpenIAB.init(options);
	}
	private void OnEnable()
	{
		// Subscribe to IAP billing events when the scene starts
		OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;

		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
		OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
		OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
	}
	private void OnDisable()
	{
		// Unsubscribe from events when the scene ends
		OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
		OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;

		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
		OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
		OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
		OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
	}

	/**
	 * BEGIN Handle all the popup dialogs for purchases and store assessments
	 */
	private void OnBillingSupported()
	{
		// Its results arrive through OnQueryInventorySucceeded or OnQueryInventoryFailed.
		OpenIAB.queryInventory();
	}

	private void OnBillingNotSupported(string error)
	{
	}

	private void OnQueryInventorySucceeded(Inventory inventory)
	{
		// Each consume success reaches the ConsumableProduct with the matching SKU, which then
		// runs Use; the purchase count is not incremented on this path, since only purchase
		// success does that.
		var purchases = inventory.GetAllPurchases();
		for (int i = 0; i < purchases.Count; ++i)
		{
			OpenIAB.consumeProduct(purchases[i]);
		}
	}

	private void OnQueryInventoryFailed(string reason)
	{
		reason = reason == string.Empty ? "Please try again" : reason;
		DialogManager.Instance.ShowSubmitDialog("Query Inventory Failed", reason, b => { });
	}

	private void OnPurchaseSucceeded(Purchase purchase)
	{
		// Runs alongside each Product's own purchaseSucceededEvent handler; the dialog shows the
		// full prefixed SKU.
		DialogManager.Instance.ShowSubmitDialog("Purchase Succeeded", purchase.Sku, result => { });
	}

	private void OnPurchaseFailed(int errorCode, string reason)
	{
		// An empty reason is replaced by a hint about device In-App Purchase settings; errorCode
		// is not shown.
		reason = reason == string.Empty ? "Please try again, ensuring In-App Purchases are not disabled in your device settings" : reason;
		DialogManager.Instance.ShowSubmitDialog("Purchase Failed", reason, result => { });
	}

	private void OnConsumePurchaseFailed(string reason)
	{
		reason = reason == string.Empty ? "Please try again, ensuring In-App Purchases are not disabled in your device settings" : reason;
		DialogManager.Instance.ShowSubmitDialog("Consume Purchase Failed", reason, result => { });
	}

	private void OnRestoreFailed(string reason)
	{
		reason = reason == string.Empty ? "Please try again" : reason;
		DialogManager.Instance.ShowSubmitDialog("Purchases Not Restored", reason, b => { });
	}

	private void OnRestoreSucceeded()
	{
		DialogManager.Instance.ShowSubmitDialog("Purchases Restored", "All purchases successfully restored!", b => { });
	}
	/**
	 * END Handle all the popup dialogs for purchases and store assessments
	 */
}
