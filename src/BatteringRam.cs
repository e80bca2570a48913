/// <summary>
/// Concrete trophy implementation: destroy x or more tumbling spheres with the shield
/// </summary>
public class BatteringRam : Trophy {
	
	#region public interface
	public const int REQUIRED_ASTEROIDS_TO_KILL_WITH_SHIELD = 10;
	public const int REWARDED_SHIELDS = 10;
	public const int REWARDED_POINTS = 20 * 1000;
	
	public override string Name {
		get {
			return "Battering Ram";
		}
	}

	public override string Description {
		get { 
			return string.Format("Pop {0}+ spheres with your shield on a run", REQUIRED_ASTEROIDS_TO_KILL_WITH_SHIELD);
		}
	}

	public BatteringRam() {
		// Reward strings are display text only; with these constants they read "+10" and "+20k".
		Reward.ShieldReward = "+" + REWARDED_SHIELDS;
		Reward.PointsReward = "+" + (REWARDED_POINTS / 1000) + "k";
	}
	
	public override bool SatisfiesWinCondition (PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// Counts only this run's shield kills, not career totals.
		int enemiesDestroyed = PlayerStatistics.Current.AsteroidsKilledByShield;
		
		return enemiesDestroyed >= REQUIRED_ASTEROIDS_TO_KILL_WITH_SHIELD;
	}
	
	public override void Award (PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// Adds ten shield activations, and the bonus lands in the current run's Bonuses, which
		// Statistics.Score adds to the goal sums, so this award raises the run's score by 20000.
		PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
		PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
	}
	#endregion
}
