/// <summary>
/// Knock out the 100th total-career tumbling sphere 
/// </summary>
public class Centurion : Trophy {
	public const int REQUIRED_ASTEROID_KILLS = 100;
	public const int REWARDED_BOMBS = 5;
	public const int REWARDED_POINTS = 20 * 1000;
	
	public Centurion() {
		// Integer division makes the points text "+20k".
		Reward.PointsReward = "+" + (REWARDED_POINTS / 1000) + "k";
		Reward.BombReward = "+" + REWARDED_BOMBS;
	}
	
	public override string Name {
		get {
			return "Centurion";
		}
	}
	
	public override string Description {
		get {
			return string.Format("Pop {0}+ spheres in your career", REQUIRED_ASTEROID_KILLS);
		}
	}
	
	public override bool SatisfiesWinCondition (PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		bool condition = false;
		
		// Sums the career kill totals for tap, bomb and shield; AsteroidTaps is not included. E.g.
		// 60, 25 and 15 kills reach exactly 100 and qualify.
		int totalAsteroidKills = PlayerStatistics.Total.AsteroidsKilledByBomb + PlayerStatistics.Total.AsteroidsKilledByShield + PlayerStatistics.Total.AsteroidsKilledByTap;
		
		if(totalAsteroidKills >= REQUIRED_ASTEROID_KILLS) {
			condition = true;
		}
		
		return condition;
	}
	
	public override void Award (PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
		// The condition reads career totals but rewards go to the current run: 20000 bonus points,
		// which Score includes, and five bomb activations.
		PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
		PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
	}
}
