// The rules the jobs rest on: counters, the goal countdown, the statistics' commit, bombs and views.
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// CallerMemberName passes the calling fact's name, so each fact runs the static method with
	/// the same name plus "_" in isolation.
	/// </summary>
	static void Run([CallerMemberName] string test = null) { Game.Isolated(typeof(RuleTests), test + "_"); }

	static T Get<T>(string name) where T : class { return Game.Get<T>(name); }

	/// <summary>
	/// Tests put PLAY in front of their scripts to start a run. After it and one more second, the
	/// first attempt is under way.
	/// </summary>
	const string PLAY = "wait 3\nok\ntap 512 300\n", BOMB_BUTTON = "tap 940 510";

	[Fact]
	public void Counters_stay_within_their_bounds_and_reset_to_where_they_started()
	{
		HealthCounter health = new HealthCounter();
		// Subtracting 25 from 10 stops at 0, and adding 100 stops at 10.
		health.Subtract(25);
		Assert.Equal(0, health.Value);
		health.Add(100);
		Assert.Equal(10, health.Value);
		health.Value = 4;
		health.Reset();
		Assert.Equal(10, health.Value);
		// Reset goes back to the value given to the constructor. A value above the cap, such as
		// 20, starts at 10 instead.
		HealthCounter low = new HealthCounter(3);
		low.Add(2);
		low.Reset();
		Assert.Equal(3, low.Value);
		Assert.Equal(10, new HealthCounter(20).Value);
		ICounter score = new ScoreCounter();
		// The score never goes below zero.
		score.Subtract(5);
		Assert.Equal(0, score.Value);
	}

	[Fact]
	public void The_haul_banks_in_part_or_whole_never_more_than_it_holds_and_a_reset_clears_both()
	{
		IBankableCounter score = new BankableScoreCounter();
		score.Add(100);
		// Banking 40 of 100 leaves 60. Asking for 1000 then moves only the 60 that remain, and
		// Bank() with no amount moves everything.
		score.Bank(40);
		Assert.Equal(new[] { 60f, 40f }, new[] { score.Value, score.Banked.Value });
		score.Bank(1000);
		Assert.Equal(new[] { 0f, 100f }, new[] { score.Value, score.Banked.Value });
		score.Add(10);
		score.Bank();
		Assert.Equal(new[] { 0f, 110f }, new[] { score.Value, score.Banked.Value });
		score.Add(5);
		((ICounter)score).Reset();
		Assert.Equal(new[] { 0f, 0f }, new[] { score.Value, score.Banked.Value });
	}

	[Fact]
	public void The_goal_countdown_starts_at_12_goals_and_shortens_as_goals_add_up()
	{
		GameObject goal = new GameObject("Goal");
		// The object is made inactive before the component is added, so Unity runs none of its
		// Awake or Update while only GetTimeLimit is called.
		goal.SetActive(false);
		GoalCountdownTimer timer = goal.AddComponent<GoalCountdownTimer>();
		int[] goals = { 11, 12, 17, 18, 24, 25, 31, 32, 500 };
		// Below 12 goals there is no limit. From 12 the limit is 20, from 18 it is 15, from 25 it
		// is 10 and from 32 it is 5.
		Assert.Equal(new[] { float.MaxValue, 20, 20, 15, 15, 10, 10, 5, 5 }, goals.Select(timer.GetTimeLimit));
	}

	[Fact] public void A_run_is_committed_once_with_its_id_duration_and_trophy_bonuses() { Run(); }
	static void A_run_is_committed_once_with_its_id_duration_and_trophy_bonuses_()
	{
		Game.Start();
		PlayerStatistics statistics = Get<PlayerStatistics>("Player");
		int scores = 0, high = 0;
		statistics.OnScore += score => scores++;
		statistics.OnHighScore += score => high = score;
		Game.Do(PLAY + "wait 1");
		Assert.Equal(1, statistics.Current.AttemptId);
		// Putting the goal at the player and running one frame collects it, so Goals holds exactly
		// one entry.
		Game.Near(GameObject.Find("Goal"), 0);
		Host.Frame();
		int goal = statistics.Current.Goals.Single();
		// Meeting the shield requirement makes the commit award the trophy bonus.
		statistics.Current.ShieldsUsed = CottonWool.REQUIRED_SHIELDS_TO_USE;
		// An asteroid is placed at the player every frame until InGameMode turns itself off, which
		// ends the run.
		while (Get<InGameMode>("GameEngine").enabled) {
			Game.NewAsteroid(0);
			Host.Frame();
		}
		Game.Do("wait 1.1\nok");
		Assert.Equal(1, scores);
		// The high score is the collected goal plus the trophy bonus.
		Assert.Equal(goal + CottonWool.REWARDED_POINTS, high);
		Assert.Equal(high, statistics.Total.HighScore);
		Assert.Equal(CottonWool.REWARDED_POINTS, statistics.Total.Bonuses);
		Assert.Same(statistics.Current, statistics.Last);
		// The range covers the one second waited after PLAY and the frames until the crash.
		Assert.InRange(statistics.Last.Duration, 1000, 1400);
		Assert.Equal(1, statistics.Total.Attempts);
		Assert.Single(statistics.Total.Durations);

		// Back to the game-over screen from a power-up screen: the run is not scored again.
		Assert.Contains("mode: GameOverMode", Game.Do("tap 925 200\nwait 1.1\ntap 200 50\nwait 1.1\nshow"));
		Assert.Equal(1, scores);
		Game.Do("tap 512 300");
		// Tapping from game over starts a new attempt with the next id.
		Assert.Equal(2, statistics.Current.AttemptId);
	}

	[Fact] public void A_bomb_needs_one_left_and_its_level_sets_how_far_it_reaches() { Run(); }
	static void A_bomb_needs_one_left_and_its_level_sets_how_far_it_reaches_()
	{
		Game.Start();
		Game.Do(PLAY);
		PlayerBomb bomb = Get<PlayerBomb>("Player");
		AttemptStatistics current = Get<PlayerStatistics>("Player").Current;
		// With no activations left, the button shows the sad face, the near asteroid survives and
		// no bomb is counted.
		bomb.RemainingActivations = 0;
		GameObject near = Game.NewAsteroid(20), far = Game.NewAsteroid(180);
		Assert.Contains("<SadExpression>", Game.Do(BOMB_BUTTON + "\nshow"));
		Assert.True(near.activeSelf);
		Assert.Equal(0, current.BombsUsed);

		bomb.RemainingActivations = 1;
		// IncrementLevel returns false once the level can rise no further, so this loop ends at
		// the top level, which reaches the asteroid at 180.
		while (bomb.IncrementLevel()) { }
		Assert.Contains("<ExcitedExpression>", Game.Do(BOMB_BUTTON + "\nshow"));
		Assert.False(near.activeSelf || far.activeSelf);
		Assert.Equal(2, current.AsteroidsKilledByBomb);
		Assert.Equal(1, current.BombsUsed);
		Assert.Equal(0, bomb.RemainingActivations);
	}

	[Fact] public void A_new_view_drops_the_callback_of_one_still_moving() { Run(); }
	static void A_new_view_drops_the_callback_of_one_still_moving_()
	{
		Cameras cameras = new GameObject("GameEngine").AddComponent<Cameras>();
		// A new Cameras starts in bird's-eye view.
		Assert.True(cameras.IsInBirdsEyeViewMode);
		string ended = "";
		cameras.Activate("GameOverCamera", () => ended += "first");
		// This second Activate comes before the first view has finished moving, so the first
		// callback is dropped.
		cameras.Activate("InGameCamera", () => ended += "second");
		Assert.False(cameras.IsInBirdsEyeViewMode);
		Host.Wait(0.9f);
		Assert.Equal("", ended);
		Host.Wait(0.2f);
		// The second view's callback fires between 0.9 and 1.1 seconds, and the first one never
		// does.
		Assert.Equal("second", ended);
	}
}
