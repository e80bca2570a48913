/*
 * Defers Use until the store confirms consumption: a matching purchase success sends a consume
 * request, and a consume success with the same SKU then calls Product's default handler, which
 * runs Use.
 */
using OnePF;

public abstract class ConsumableProduct : Product
{
	protected ConsumableProduct (string sku) : base (sku) {
        OpenIABEventManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededFilter;
	}

    private void ConsumePurchaseSucceededFilter(Purchase purchase)
    {
        if (purchase.Sku == Sku)
        {
            OnConsumePurchaseSucceeded(purchase);
        }
    }

    protected override void OnPurchaseSucceeded(Purchase purchase)
    {
        OpenIAB.consumeProduct(purchase);
    }

    protected virtual void OnConsumePurchaseSucceeded(Purchase purchase)
    {
        base.OnPurchaseSucceeded(purchase);
    }
}
