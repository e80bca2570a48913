public class ShieldsPack : ConsumableProduct
{
	// Holds the singleton for each one of these object to share with others
	public static readonly ShieldsPack Of5 = new ShieldsPack(5);
	public static readonly ShieldsPack Of10 = new ShieldsPack(10);
	public static readonly ShieldsPack Of25 = new ShieldsPack(25);
	public static readonly ShieldsPack Of50 = new ShieldsPack(50);
	public static readonly ShieldsPack Of100 = new ShieldsPack(100);
	
	public int Quantity { get; private set; }
	
	/// <summary>
	/// The SKU carries the quantity, e.g. 10 gives "shield_pack.of10", stored as
	/// "mtv.shield_pack.of10".
	/// </summary>
	ShieldsPack (int quantity) : base ("shield_pack.of" + quantity)
	{
		this.Quantity = quantity;
	}
	
	/// <summary>
	/// The whole pack is added at once and the grant always reports success.
	/// </summary>
	public override bool Use ()
	{
		PlayerPowerUps.Shield.RemainingActivations += Quantity;
		return true;
	}
}
