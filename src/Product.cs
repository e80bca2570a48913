/*
 * Base for store products: each instance prefixes its SKU, registers it with OpenIAB for the
 * store, loads a saved purchase count, and listens for purchase successes and restored
 * transactions. A success for its own SKU increments and saves the count, then calls
 * OnPurchaseSucceeded, which by default runs Use; a restored transaction also runs Use.
 */
using UnityEngine;
using OnePF;

public abstract class Product : IProduct
{
	public string Sku { get; private set; }

	private const string PRODUCT_PREFIX = "mtv.";

	protected GameObject Player;
	protected PlayerPowerUps PlayerPowerUps;
	protected PlayerTrophies PlayerTrophies;
	private int purchaseCount = 0;
	public int PurchaseCount
	{
		get
		{
			return purchaseCount;
		}
		set
		{
			PlayerPrefs.SetInt(Sku, value);
			PlayerPrefs.Save();
			purchaseCount = value;
		}
	}

	protected Product(string sku)
	{
		Sku = PRODUCT_PREFIX + sku;
		// The full prefixed SKU doubles as the PlayerPrefs key for the count, which starts at 0
		// when nothing is stored.
		purchaseCount = PlayerPrefs.GetInt(Sku);

		// ALWAYS remember each product to sku mapping! - relate store to sku
		OpenIAB.mapSku(Sku, PurchaseEvents.InAppPurchaseStoreName, Sku);

		Player = GameObject.Find("Player");
		PlayerPowerUps = Player.GetComponent<PlayerPowerUps>();
		PlayerTrophies = Player.GetComponent<PlayerTrophies>();

		OpenIABEventManager.purchaseSucceededEvent += PurchaseSucceededFilter;
		OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
	}

    private void PurchaseSucceededFilter(Purchase purchase)
    {
        if (purchase.Sku == Sku)
        {
			PurchaseCount++;
            OnPurchaseSucceeded(purchase);
        }
    }

	public abstract bool Use();

	public virtual void Buy()
	{
		OpenIAB.purchaseProduct(Sku, "");
	}

	protected virtual void OnPurchaseSucceeded(Purchase purchase)
	{
		Use();
	}

	protected void OnTransactionRestored(string sku)
	{
		if (sku == Sku)
		{
			Use();
		}
	}
}
