/// <summary>
/// Store product whose Use returns what the OnPurchased handler reports, or false when none is
/// subscribed.
/// </summary>
public class NoAds : Product
{
	public static readonly NoAds Item = new NoAds();

	public delegate bool PurchasedDelegate();
	public event PurchasedDelegate OnPurchased;

	NoAds ()
		: base ("no_ads")
	{
	}

	public override bool Use()
	{
		var hasAchieved = false;
		if (OnPurchased != null)
		{
			hasAchieved = OnPurchased();
		}
		return hasAchieved;
	}
}
