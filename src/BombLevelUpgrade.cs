/// <summary>
/// Store product whose use raises the bomb level by one; Buy starts a purchase only while that
/// level isn't maxed.
/// </summary>
public class BombLevelUpgrade : ConsumableProduct
{
	private BombLevelUpgrade (string id) : base (id) { }
	public static readonly BombLevelUpgrade Plus1 = new BombLevelUpgrade("bomb_level_upgrade.plus1");
	
	public override bool Use ()
	{
		return PlayerPowerUps.Bomb.IncrementLevel();
	}
	
	public override void Buy ()
	{
		if (!PlayerPowerUps.Bomb.IsMaxed())
		{
			base.Buy();
		}
	}
}
