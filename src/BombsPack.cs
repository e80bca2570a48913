public class BombsPack : ConsumableProduct
{
	// Holds the singleton for each one of these object to share with others
	public static readonly BombsPack Of5 = new BombsPack(5);
	public static readonly BombsPack Of10 = new BombsPack(10);
	public static readonly BombsPack Of25 = new BombsPack(25);
	public static readonly BombsPack Of50 = new BombsPack(50);
	public static readonly BombsPack Of100 = new BombsPack(100);

	public int Quantity { get; private set; }

	/// <summary>
	/// The SKU carries the quantity, e.g. 25 gives "bomb_pack.of25", stored as "mtv.bomb_pack.of25"
	/// after the Product prefix.
	/// </summary>
	BombsPack (int quantity) : base ("bomb_pack.of" + quantity)
	{
		this.Quantity = quantity;
	}

	/// <summary>
	/// The whole pack is added at once and the grant always reports success.
	/// </summary>
	public override bool Use ()
	{
		PlayerPowerUps.Bomb.RemainingActivations += Quantity;
		return true;
	}
}
