/// <summary>
/// Concrete trophy implementation: use x or more bombs on a run
/// </summary>
public class Blitz : Trophy {
	
	#region public interface
	public const int REWARDED_POINTS = 50 * 1000;
	public const int REQUIRED_BOMBS_TO_USE = 20;
	
	public override string Name {
		get {
			return "Blitz";
		}
	}
	
	public override string Description {
		get {
			return string.Format("Use {0}+ bombs on a run", REQUIRED_BOMBS_TO_USE);
		}
	}
	
	public Blitz() {
		// Integer division gives "+50k"; the bomb reward text describes a level gain, not a count.
		Reward.PointsReward = "+" + (REWARDED_POINTS / 1000) + "k";
		Reward.BombReward = "+1 lvl";
	}
	
	public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// Counts bombs used in the current run only; 20 or more qualifies.
		return PlayerStatistics.Current.BombsUsed >= REQUIRED_BOMBS_TO_USE;
	}
	
	public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// Bonuses feed Statistics.Score, so this adds 50000 to the run's score before the bomb
		// level goes up.
		PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
		PlayerPowerUps.Bomb.IncrementLevel();
	}
	#endregion
}
