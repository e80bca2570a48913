/// <summary>
/// Concrete trophy implementation: bank 50k+ points from a single goal
/// </summary>
public class BountyHunter : Trophy {
		
	#region public interface
	public const int REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL = 50 * 1000;
	
	public override string Name {
		get {
			return "Bounty Hunter";
		}
	}
	
	public override string Description {
		get {
			return string.Format("Bank a score of {0}k+ from a single goal", REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL / 1000);
		}
	}
	
	public BountyHunter() {
		Reward.ShieldReward = "+1 lvl";
	}
	
	public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		bool condition = false;
		
		// Checks each goal entry separately, so points split across goals or earned as Bonuses
		// never count; e.g. goals of 30000 and 25000 sum to 55000 but still fail. An empty goal
		// list returns false.
		foreach(int score in PlayerStatistics.Current.Goals) {
			if(score >= REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL) {
				condition = true;
				break;
			}
		}
		
		return condition;		
	}
	
	public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// The reward is a shield level, not extra activations or points.
		PlayerPowerUps.Shield.IncrementLevel();
	}
	#endregion
}
