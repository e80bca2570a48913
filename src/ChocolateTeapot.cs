/// <summary>
/// Concrete trophy implementation: get a score of 0
/// </summary>
public class ChocolateTeapot : Trophy {
	
	#region public interface
	public const int REWARDED_SHIELDS = 5;
	
	public override string Name {
		get {
			return "Chocolate Teapot";
		}
	}
	
	public override string Description {
		get {
			return "Get a score of 0";
		}
		
	}
	
	public ChocolateTeapot() {
		Reward.ShieldReward = "+" + REWARDED_SHIELDS;
	}
	
	public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// Score is the sum of the goal entries plus Bonuses, so it is 0 with no goals and no
		// bonuses; a trophy bonus already added to the current run would make it nonzero.
		return PlayerStatistics.Current.Score == 0;
	}
	
	public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
	}
	
	#endregion
}
