// One test a job, each a run of the example program as a user types it, in a fresh load.
using System.Linq;
using System.Runtime.CompilerServices;
using OnePF;
using UnityEngine;
using Xunit;

public class JobTests
{
	// Runs the static method named after the test, with a trailing underscore, in a fresh load.
	static object Run(object arg = null, [CallerMemberName] string test = null)
	{
		return Game.Isolated(typeof(JobTests), test + "_", arg == null ? new object[0] : new[] { arg });
	}

	static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
	static AttemptStatistics Current { get { return Get<PlayerStatistics>("Player").Current; } }
	static int Asteroids { get { return GameObject.FindGameObjectsWithTag("Asteroid").Length; } }

	// Puts an object on the planet the given degrees ahead of the player, on its heading (a test's
	// own shortcut for steering).
	static GameObject Near(GameObject go, float degrees = 0)
	{
		go.transform.parent.rotation = GameObject.Find("Player").transform.parent.rotation * Quaternion.AngleAxis(degrees, Vector3.right);
		go.GetComponent<PlanetaryGravity>().UpdateCrossProduct();
		return go;
	}

	static GameObject NewAsteroid(float degrees = 0)
	{
		return Near(Get<AsteroidGenerator>("GameEngine").Generate().gameObject, degrees);
	}

	const string MENU = "wait 3\nok\n";
	const string PLAY = MENU + "tap 512 300\n";
	const string SHIELD_BUTTON = "tap 800 510", BOMB_BUTTON = "tap 940 510", EXIT_BUTTON = "tap 200 50";

	// Four spheres hit the body and the run ends; the game-over screen opens after the camera move.
	static string Die()
	{
		for (int i = 0; i < 4; i++) {
			NewAsteroid();
			Host.Frame();
		}
		return Game.Do("wait 1.1\nshow");
	}

	[Fact] public void Start_shows_the_splash_then_the_menu_and_welcomes_a_new_player() { Run(); }
	static void Start_shows_the_splash_then_the_menu_and_welcomes_a_new_player_()
	{
		Game.Start();
		Assert.Contains("mode: SplashScreenMode", Game.Do("wait 2.9\nshow"));
		string menu = Game.Do("wait 0.2\nshow");
		Assert.Contains("mode: NewGameMode", menu);
		Assert.Contains("dialog: Welcome!", menu);
	}

	[Fact] public void Main_menu_shows_its_buttons_and_decorative_spheres_and_a_tap_starts_a_run() { Run(); }
	static void Main_menu_shows_its_buttons_and_decorative_spheres_and_a_tap_starts_a_run_()
	{
		Game.Start();
		string menu = Game.Do(MENU + "wait 5\nshow");
		foreach (string shown in new[] { "<TutorialTexture>", "\"TUTORIAL\"", "<TrophiesTexture>", "\"TROPHIES\"", "<ShieldPowerUpTexture>",
			"\"SHIELD\"", "<BombPowerUpTexture>", "\"BOMB\"", "\"BRAG ON FACEBOOK!\"", "\"HI-SCORE\"", "MiniHighScore (1004.0, -2.0) \"00000000\"" })
			Assert.Contains(shown, menu);
		Assert.Equal(12, Asteroids);
		Game.Do("touch Asteroid(Clone)");
		Assert.Equal(1f, GameObject.Find("Asteroid(Clone)").transform.localScale.x);
		Assert.Equal(0, Current.AsteroidTaps);
		Assert.Contains("mode: InGameMode", Game.Do("tap 512 300\nshow"));
		Assert.Equal(0, Asteroids);
	}

	[Fact] public void Mute_turns_the_sound_off_and_on_and_is_kept_across_a_restart()
	{
		string prefs = Game.NewPrefs();
		Run(prefs);
		Game.Isolated(typeof(JobTests), "Unmute", prefs);
	}
	static void Mute_turns_the_sound_off_and_on_and_is_kept_across_a_restart_(string prefs)
	{
		Game.Start(prefs);
		Assert.Contains("<MuteButton>", Game.Do(MENU + "show"));
		Assert.Contains("<UnmuteButton>", Game.Do("tap 70 50\nshow"));
		Assert.Equal(0, AudioListener.volume);
	}
	static void Unmute(string prefs)
	{
		Game.Start(prefs);
		Assert.Equal(0, AudioListener.volume);
		Game.Do(MENU + "tap 70 50");
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact] public void A_run_shows_the_play_screen_and_sends_spheres_and_tokens_on_time() { Run(); }
	static void A_run_shows_the_play_screen_and_sends_spheres_and_tokens_on_time_()
	{
		Game.Start();
		string play = Game.Do(PLAY + "wait 3.6\nshow");
		foreach (string shown in new[] { "mode: InGameMode", "<StraightExpression>", "\"SHIELD 5\"", "\"BOMB 5\"", "<ExitButton>", "text BankedText", "text NotYetBankedText" })
			Assert.Contains(shown, play);
		Assert.Equal(0, Asteroids);
		Game.Do("wait 0.2");
		Assert.Equal(1, Asteroids);
		Game.Do("wait 5.4");
		Assert.Equal(1, Asteroids);
		Game.Do("wait 0.2");
		Assert.Equal(2, Asteroids);
		int seconds = 10;
		for (; seconds <= 60 && GameObject.FindGameObjectsWithTag("PowerUpToken").Length == 0; seconds++) Game.Do("wait 1");
		Assert.InRange(seconds, 11, 60);
	}

	[Fact] public void Swipes_steer_and_change_speed_and_the_haul_grows_until_the_lowest_speed() { Run(); }
	static void Swipes_steer_and_change_speed_and_the_haul_grows_until_the_lowest_speed_()
	{
		Game.Start();
		Game.Do(PLAY);
		Orbit orbit = Get<Orbit>("Player");
		Transform container = GameObject.Find("Player").transform.parent;
		Vector3 heading = container.forward;
		Game.Do("swipe 300 300 320 300\nwait 0.5");
		Assert.True(Vector3.Distance(heading, container.forward) > 0.2f);

		float speed = orbit.Velocity;
		Game.Do("swipe 500 100 500 400");
		Assert.True(orbit.Velocity > speed + 2);
		speed = orbit.Velocity;
		Game.Do("wait 2");
		Assert.Equal(speed - 2 * SwipeVelocityAdjustment.PLAYER_VELOCITY_DRAG, orbit.Velocity, 1);

		IBankableCounter score = Get<PlayerScore>("Player").Score;
		float haul = score.Value;
		Game.Do("wait 1");
		Assert.True(score.Value > haul);
		while (orbit.Velocity > SwipeVelocityAdjustment.MIN_VELOCITY) Game.Do("swipe 500 500 500 50");
		Game.Do("wait 0.1");
		Assert.Equal(0, score.Value);
	}

	[Fact] public void The_goal_banks_the_haul_moves_and_from_12_goals_counts_down_to_the_end_of_the_run() { Run(); }
	static void The_goal_banks_the_haul_moves_and_from_12_goals_counts_down_to_the_end_of_the_run_()
	{
		Game.Start();
		Game.Do(PLAY + "wait 1");
		GameObject goal = GameObject.Find("Goal");
		Near(goal);
		Host.Frame();
		int banked = Current.Goals.Single();
		Assert.True(banked > 0);
		Assert.Contains("text BankedText (0.0, 0.0) \"" + banked + "\"", Game.Do("wait 0.1\nshow"));
		Assert.True(Vector3.Distance(goal.transform.position, GameObject.Find("Player").transform.position) > 1);
		Assert.False(Get<GoalCountdownTimer>("Goal").enabled);

		Current.Goals.AddRange(new int[10]);
		Game.Do("wait 0.5");
		Near(goal);
		Assert.Contains("text CountdownTimerText (512.0, 489.6) \"20\"", Game.Do("wait 0.1\nshow"));
		Assert.Contains("mode: InGameMode", Game.Do("wait 19\nshow"));
		Assert.Contains("mode: GameOverMode", Game.Do("wait 1.2\nshow"));
	}
}
