/// <summary>
/// Store product whose use raises the shield level by one; Buy starts a purchase only while that
/// level isn't maxed.
/// </summary>
public class ShieldLevelUpgrade : ConsumableProduct
{
	private ShieldLevelUpgrade (string id) : base (id) { }
	public static readonly ShieldLevelUpgrade Plus1 = new ShieldLevelUpgrade("shield_level_upgrade.plus1");
	
	public override bool Use ()
	{
		return PlayerPowerUps.Shield.IncrementLevel();
	}
	
	public override void Buy ()
	{
		if (!PlayerPowerUps.Shield.IsMaxed())
		{
			base.Buy();
		}
	}
}
