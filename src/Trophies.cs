/*
 * Defines the abstract Trophy base and its concrete trophies. Each pairs a win test over the
 * player's statistics and power-ups with an Award that grants bonus points, power-up stock or a
 * level. Constructors fill a TrophyReward with display labels matching what Award grants, such as
 * "+5" or "+1 lvl". Won state is stored in PlayerPrefs under a key built from the display Name, so
 * renaming a trophy loses its won flag. A caller checks HasWon, then SatisfiesWinCondition, and
 * then calls Award and MarkAsWon.
 */
using UnityEngine;

/// <summary>
/// Won when the current run uses 10 or more shields; pays 100000 bonus points into the run.
/// </summary>
public class CottonWool : Trophy {
    public const int REWARDED_POINTS = 100000;
    public const int REQUIRED_SHIELDS_TO_USE = 10;

    public CottonWool() {
        // Integer division 100000/1000 gives 100, so the label reads "+100k".
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.ShieldsUsed >= REQUIRED_SHIELDS_TO_USE;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Cotton Wool"; }
    }

    public override string Description {
        get { return string.Format("Use {0}+ shields on a run", REQUIRED_SHIELDS_TO_USE); }
    }
}

/// <summary>
/// Won once the career attempt total reaches 1; grants 5 shields and 5 bombs of stock.
/// </summary>
public class GameOn : Trophy {
    public const int REWARDED_SHIELDS = 5;
    public const int REWARDED_BOMBS = 5;

    public GameOn() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS;
        Reward.BombReward = "+" + REWARDED_BOMBS;
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        // Reads Total rather than Current, so it counts attempts across all runs, not within one
        // run.
        return PlayerStatistics.Total.Attempts >= 1;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        // Adds to stock counts, not levels, matching the "+5" labels set in the constructor.
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
        PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
    }

    public override string Name {
        get { return "Game On"; }
    }

    public override string Description {
        get { return "Complete your first run"; }
    }
}

/// <summary>
/// Won by popping 20 or more spheres by tapping in one run; raises the bomb level.
/// </summary>
public class IronFist : Trophy {
    public const int REQUIRED_ASTEROIDS_TO_POP_FROM_TAPPING = 20;

    public IronFist() {
        // "+1 lvl" reflects that Award raises a level instead of adding bombs.
        Reward.BombReward = "+1 lvl";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.AsteroidsKilledByTap >= REQUIRED_ASTEROIDS_TO_POP_FROM_TAPPING;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Bomb.IncrementLevel();
    }

    public override string Name {
        get { return "Iron Fist"; }
    }

    public override string Description {
        get { return string.Format("Pop {0}+ spheres from tapping on a single run", REQUIRED_ASTEROIDS_TO_POP_FROM_TAPPING); }
    }
}

/// <summary>
/// Rewards a high run score reached without using any power-ups, with shields, bombs and bonus
/// points.
/// </summary>
public class Juggernaut : Trophy {
    public const int REQUIRED_RUN_SCORE = 500000;
    public const int REWARDED_BOMBS = 10;
    public const int REWARDED_SHIELDS = 10;
    public const int REWARDED_POINTS = 50000;

    public Juggernaut() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS.ToString();
        Reward.BombReward = "+" + REWARDED_BOMBS.ToString();
        // 50000/1000 gives the label "+50k".
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    /// <summary>
    /// All three parts must hold; a 600000 score with one bomb used fails, because BombsUsed must
    /// be exactly 0.
    /// </summary>
    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.Score >= REQUIRED_RUN_SCORE &&
            PlayerStatistics.Current.BombsUsed == 0 &&
            PlayerStatistics.Current.ShieldsUsed == 0;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
        PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Juggernaut"; }
    }

    public override string Description {
        // 500000/1000 renders as "Score 500k+ on a run without power ups".
        get { return string.Format("Score {0}k+ on a run without power ups", REQUIRED_RUN_SCORE / 1000); }
    }
}

/// <summary>
/// Won by scoring 1000000 or more in one run; grants 5 shields and a bomb level.
/// </summary>
public class MakeItRain : Trophy {
    public const int REWARDED_SHIELDS = 5;
    public const int REQUIRED_RUN_SCORE = 1000000;

    public MakeItRain() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS.ToString();
        Reward.BombReward =  "+1 lvl";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.Score >= REQUIRED_RUN_SCORE;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
        PlayerPowerUps.Bomb.IncrementLevel();
    }

    public override string Name {
        get { return "Make It Rain"; }
    }

    public override string Description {
        // Integer division 1000000/1000000 gives "1m+"; a threshold under one million would print
        // "0m+".
        get { return string.Format("Score {0}m+ on a run", REQUIRED_RUN_SCORE / 1000000); }
    }
}

/// <summary>
/// Won by popping 30 or more spheres with bombs in one run; grants 5 bombs and 20000 points.
/// </summary>
public class MasterBlaster : Trophy {
    public const int REWARDED_BOMBS = 5;
    public const int REWARDED_POINTS = 20000;
    public const int REQUIRED_ASTEROIDS_TO_POP_FROM_BOMBS = 30;

    public MasterBlaster() {
        Reward.BombReward = "+" + REWARDED_BOMBS;
        // 20000/1000 gives "+20k".
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.AsteroidsKilledByBomb >= REQUIRED_ASTEROIDS_TO_POP_FROM_BOMBS;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Master Blaster"; }
    }

    public override string Description {
        get { return string.Format("Pop {0}+ spheres using bombs on a run", REQUIRED_ASTEROIDS_TO_POP_FROM_BOMBS); }
    }
}

/// <summary>
/// Won by a single goal worth 1000 or less in the current run; grants 2 shields and 2 bombs.
/// </summary>
public class Measly : Trophy {
    public const int REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL = 1000;
    public const int REWARDED_SHIELDS = 2;
    public const int REWARDED_BOMBS = 2;

    public Measly() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS;
        Reward.BombReward = "+" + REWARDED_BOMBS;
    }

    /// <summary>
    /// Stops at the first goal at or under 1000, so goals 2500 then 800 win at 800, while an empty
    /// goal list returns false.
    /// </summary>
    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        var hasScoreGoalUnderRequirement = false;
        foreach (int goal in PlayerStatistics.Current.Goals) {
            if (goal <= REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL) {
                hasScoreGoalUnderRequirement = true;
                break;
            }
        }
        return hasScoreGoalUnderRequirement;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
        PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
    }

    public override string Name {
        get { return "Measly"; }
    }

    public override string Description {
        // 1000/1000 renders as "Score a goal of 1k or less".
        get { return string.Format("Score a goal of {0}k or less", REQUIRED_SCORE_TO_BANK_FROM_SINGLE_GOAL / 1000); }
    }
}

/// <summary>
/// Won as soon as the bomb power-up reports it is maxed, whatever happens in the run; pays 250000
/// points.
/// </summary>
public class Megaton : Trophy {
    public const int REWARDED_POINTS = 250000;

    public Megaton() {
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerPowerUps.Bomb.IsMaxed();
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Megaton"; }
    }

    public override string Description {
        get { return "Maxed out bomb upgrade"; }
    }
}

/// <summary>
/// Won at 500 career attempts; raises the shield level.
/// </summary>
public class NeverSayDie : Trophy {
    public const int REQUIRED_NUMBER_OF_RUNS = 500;

    public NeverSayDie() {
        Reward.ShieldReward = "+1 lvl";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Total.Attempts >= REQUIRED_NUMBER_OF_RUNS;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.IncrementLevel();
    }

    public override string Name {
        get { return "Never Say Die"; }
    }

    public override string Description {
        get { return string.Format("Complete {0}+ career runs", REQUIRED_NUMBER_OF_RUNS); }
    }
}

/// <summary>
/// Won when career score reaches 10000000; grants 10 bombs and 5 shields.
/// </summary>
public class PointDexter : Trophy {
    public const int REQUIRED_CAREER_POINTS_SCORE = 10000000;
    public const int REWARDED_SHIELDS = 5;
    public const int REWARDED_BOMBS = 10;

    public PointDexter() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS.ToString();
        Reward.BombReward = "+" + REWARDED_BOMBS.ToString();
    }
    
    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Total.Score >= REQUIRED_CAREER_POINTS_SCORE;
    }
    
    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Bomb.RemainingActivations += REWARDED_BOMBS;
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
    }

    public override string Name {
        get { return "Point Dexter"; }
    }
    
    public override string Description {
        // 10000000/1000000 renders as "10m+ career points".
        get { return string.Format("Score {0}m+ career points", REQUIRED_CAREER_POINTS_SCORE / 1000000); }
    }
}

/// <summary>
/// Won by scoring at least 6 goals in one run at an average of 5 seconds or less per goal.
/// </summary>
public class QuickFire : Trophy {
    public const int REQUIRED_GOALS_COUNT = 6;
    public const int REWARDED_POINTS = 15000;
    public const float REQUIRED_SECONDS_PER_GOAL = 5f;

    public QuickFire() {
        Reward.ShieldReward = "+1 lvl";
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    /// <summary>
    /// Duration is divided by 1000, so it is read as milliseconds. Because &amp;&amp;
    /// short-circuits, the division by the goal count runs only when there are 6 or more goals. For
    /// example, 6 goals in 30000 ms average 5 s and pass, while 31000 ms averages about 5.17 s and
    /// fails.
    /// </summary>
    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        float totalSecondsRunning = PlayerStatistics.Current.Duration / 1000f;
        int goalsThisRun = PlayerStatistics.Current.Goals.Count;
        return goalsThisRun >= REQUIRED_GOALS_COUNT && (totalSecondsRunning / goalsThisRun) <= REQUIRED_SECONDS_PER_GOAL;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.IncrementLevel();
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Quick Fire"; }
    }
    
    public override string Description {
        // The format uses only index {1}, so the text reads "Score a goal every 5 secs on a run".
        get { return string.Format("Score a goal every {1} secs on a run", REQUIRED_GOALS_COUNT, REQUIRED_SECONDS_PER_GOAL); }
    }
}

/// <summary>
/// Won by claiming 10 or more power-ups in one run; raises the shield level.
/// </summary>
public class Scavenger : Trophy {
    public const int REQUIRED_POWER_UPS_CLAIMED = 10;
    
    public Scavenger() {
        Reward.ShieldReward = "+1 lvl";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.PowerUpsClaimed >= REQUIRED_POWER_UPS_CLAIMED;
    }
    
    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Shield.IncrementLevel();
    }

    public override string Name {
        get { return "Scavenger"; }
    }
    
    public override string Description {
        get { return string.Format("Collect {0}+ power ups on a run", REQUIRED_POWER_UPS_CLAIMED); }
    }
}

/// <summary>
/// Won by holding at least 50 bombs and 50 shields at once; raises the bomb level.
/// </summary>
public class Stockpile : Trophy {
    public const int REQUIRED_NUMBER_OF_BOMBS = 50;
    public const int REQUIRED_NUMBER_OF_SHIELDS = 50;

    public Stockpile() {
        Reward.BombReward = "+1 lvl";
    }

    /// <summary>
    /// Reads the stock held now, not run statistics; 60 bombs with 49 shields fails. Other
    /// trophies' awards raise these stocks, which is why a rescan can win this trophy in the same
    /// check.
    /// </summary>
    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerPowerUps.Bomb.RemainingActivations >= REQUIRED_NUMBER_OF_BOMBS &&
            PlayerPowerUps.Shield.RemainingActivations >= REQUIRED_NUMBER_OF_SHIELDS;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerPowerUps.Bomb.IncrementLevel();
    }

    public override string Name {
        get { return "Stockpile"; }
    }

    public override string Description {
        get { return string.Format("Hold {0}+ bombs and {1}+ shields", REQUIRED_NUMBER_OF_BOMBS, REQUIRED_NUMBER_OF_SHIELDS); }
    }
}

/// <summary>
/// Won by a run lasting 120000 ms or more; grants 5 shields and 10000 points.
/// </summary>
public class Survivor : Trophy {
    public const float REQUIRED_DURATION = 120000f;
    public const int REWARDED_SHIELDS = 5;
    public const int REWARDED_POINTS = 10000;

    public Survivor() {
        Reward.ShieldReward = "+" + REWARDED_SHIELDS.ToString();
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        // Compares Duration in the same millisecond units that QuickFire divides by 1000.
        return PlayerStatistics.Current.Duration >= REQUIRED_DURATION;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
        PlayerPowerUps.Shield.RemainingActivations += REWARDED_SHIELDS;
    }

    public override string Name {
        get { return "Survivor"; }
    }

    public override string Description {
        // 120000/1000f gives 120, so the text reads "Survive for 120+ seconds".
        get { return string.Format("Survive for {0}+ seconds", REQUIRED_DURATION/1000f); }
    }
}

/// <summary>
/// Won by tapping spheres 20 or more times in one run; pays 50000 points.
/// </summary>
public class TriggerFinger : Trophy {
    public const int REWARDED_POINTS = 50000;
    public const int REQUIRED_ASTEROIDS_TO_TAP = 20;

    public TriggerFinger() {
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerStatistics.Current.AsteroidTaps >= REQUIRED_ASTEROIDS_TO_TAP;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Trigger Finger"; }
    }

    public override string Description {
        get { return string.Format("Shrink {0}+ spheres from tapping on a run", REQUIRED_ASTEROIDS_TO_TAP); }
    }
}

/// <summary>
/// Base for every trophy. Subclasses supply the name, the text, the win test and the award, while
/// this class owns the reward labels and the won flag in PlayerPrefs.
/// </summary>
public abstract class Trophy {
    public abstract string Name { get; }
    public abstract string Description { get; }
    public abstract bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps);
    public abstract void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps);
    
    /// <summary>
    /// The base constructor runs before each subclass constructor body, so Reward already exists
    /// when subclasses set its labels.
    /// </summary>
    protected Trophy() {
        Reward = new TrophyReward();
    }
    
    /// <summary>
    /// Only the base constructor assigns this, so each trophy keeps one reward object for its
    /// lifetime.
    /// </summary>
    public TrophyReward Reward { get; private set; }

    /// <summary>
    /// A missing key defaults to 0, and only a stored value above 0 counts as won.
    /// </summary>
    public bool HasWon() {
        return PlayerPrefs.GetInt("Trophy_" + Name, 0) > 0;
    }

    /// <summary>
    /// Returns true only when it writes a new record, and it stores the attempt id as the flag. It
    /// does not save PlayerPrefs; NewlyWonTrophies does that after each pass.
    /// </summary>
    public bool MarkAsWon(int attemptId) {
        var result = false;
        if (HasWon() == false) {
            PlayerPrefs.SetInt("Trophy_" + Name, attemptId);
            result = true;
        }
        return result;
    }
}

/// <summary>
/// Display labels only; a trophy leaves a field empty when its Award grants nothing of that kind.
/// </summary>
public class TrophyReward {
    public TrophyReward() { }
    
    public string ShieldReward = string.Empty;
    public string BombReward = string.Empty;
    public string PointsReward = string.Empty;
}

/// <summary>
/// Won as soon as the shield power-up reports it is maxed; pays 250000 points.
/// </summary>
public class Untouchable : Trophy {
    public const int REWARDED_POINTS = 250000;

    public Untouchable() {
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        return PlayerPowerUps.Shield.IsMaxed();
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
    }

    public override string Name {
        get { return "Untouchable"; }
    }

    public override string Description {
        get { return "Maxed out shield upgrade"; }
    }
}

/// <summary>
/// Won after 500 career goals; pays 200000 points and raises the bomb level.
/// </summary>
public class Veteran : Trophy {
    public const int REQUIRED_GOALS = 500;
    public const int REWARDED_POINTS = 200000;

    public Veteran() {
        Reward.PointsReward = "+" + (REWARDED_POINTS/1000) + "k";
        Reward.BombReward = "+1 lvl";
    }

    public override bool SatisfiesWinCondition(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        // Counts goals across the career, unlike Measly, which inspects each goal's value.
        return PlayerStatistics.Total.Goals.Count >= REQUIRED_GOALS;
    }

    public override void Award(PlayerStatistics PlayerStatistics, PlayerPowerUps PlayerPowerUps) {
        PlayerStatistics.Current.Bonuses += REWARDED_POINTS;
        PlayerPowerUps.Bomb.IncrementLevel();
    }

    public override string Name {
        get { return "Veteran"; }
    }

    public override string Description {
        get { return string.Format("Score {0}+ goals in your career", REQUIRED_GOALS); }
    }
}
