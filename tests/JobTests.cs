// One test a job, each a run of the example program as a user types it, in a fresh load.
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test method only calls Run, and its checks live in a static method of the same name with a
/// trailing underscore, which runs inside its own load. Anything a check sets before Game.Start,
/// such as PlayerPrefs values, OpenIAB.TakesPayment or Social.AcceptsSignIn, therefore belongs to
/// that load alone.
/// </summary>
public class JobTests
{
	// Runs the static method named after the test, with a trailing underscore, in a fresh load.
	static object Run(object arg = null, [CallerMemberName] string test = null)
	{
		// A null argument gives an empty argument array, and any other value gives one element.
		// The underscore method must therefore take no parameter or exactly one; the theory below
		// packs its five values into one comma-joined string for this reason.
		return Game.Isolated(typeof(JobTests), test + "_", arg == null ? new object[0] : new[] { arg });
	}

	static T Get<T>(string name) where T : class { return Game.Get<T>(name); }
	/// <summary>
	/// The current attempt is read anew on each use, so after a run ends it still gives that ended
	/// attempt's goals and score until another run begins.
	/// </summary>
	static AttemptStatistics Current { get { return Get<PlayerStatistics>("Player").Current; } }
	/// <summary>
	/// FindGameObjectsWithTag skips inactive objects, so a sphere that has been popped and
	/// deactivated drops out of this count.
	/// </summary>
	static int Asteroids { get { return GameObject.FindGameObjectsWithTag("Asteroid").Length; } }
	static GameObject Near(GameObject go, float degrees = 0) { return Game.Near(go, degrees); }
	static GameObject NewAsteroid(float degrees = 0) { return Game.NewAsteroid(degrees); }

	/// <summary>
	/// MENU waits past the splash, which is still up at 2.9 s, and answers the welcome dialog with
	/// ok. PLAY then taps the middle of the screen to start a run. The button constants are screen
	/// points on the play screen.
	/// </summary>
	const string MENU = "wait 3\nok\n";
	const string PLAY = MENU + "tap 512 300\n";
	const string SHIELD_BUTTON = "tap 800 510", BOMB_BUTTON = "tap 940 510", EXIT_BUTTON = "tap 200 50";

	// Spheres hit the body until the run ends; the game-over screen opens after the camera move.
	static string Die()
	{
		// Each pass drops a new sphere right on the player and runs one frame, until the run
		// leaves InGameMode. If a run never ends, this loop never ends.
		while (Get<InGameMode>("GameEngine").enabled) {
			NewAsteroid();
			Host.Frame();
		}
		// The extra 1.1 s lets the camera move finish, so that the game-over screen is already
		// shown.
		return Game.Do("wait 1.1\nshow");
	}

	static void Bank()
	{
		// The 1 s wait lets the haul grow first, so the banked goal is above zero, as the goal
		// test asserts after the same wait. Moving the goal onto the player and running one frame
		// then banks it.
		Game.Do("wait 1");
		Near(GameObject.Find("Goal"));
		Host.Frame();
	}

	[Fact] public void Start_shows_the_splash_then_the_menu_and_welcomes_a_new_player() { Run(); }
	static void Start_shows_the_splash_then_the_menu_and_welcomes_a_new_player_()
	{
		Game.Start();
		// Elapsed times: 2.9 s still shows the splash, and 3.1 s after start (2.9 + 0.2) shows the
		// menu with the welcome dialog of a new prefs file.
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
		// The menu shows 12 decorative spheres.
		Assert.Equal(12, Asteroids);
		// Touching a menu sphere neither shrinks it nor counts a tap, unlike in a run, where taps
		// shrink and pop spheres.
		Game.Do("touch Asteroid(Clone)");
		Assert.Equal(1f, GameObject.Find("Asteroid(Clone)").transform.localScale.x);
		Assert.Equal(0, Current.AsteroidTaps);
		Assert.Contains("mode: InGameMode", Game.Do("tap 512 300\nshow"));
		// Starting a run clears every menu sphere.
		Assert.Equal(0, Asteroids);
	}

	[Fact] public void Mute_turns_the_sound_off_and_on_and_is_kept_across_a_restart()
	{
		string prefs = Game.NewPrefs();
		Run(prefs);
		// Both loads share one prefs file, so the second load sees the mute the first one saved
		// and must then unmute with the same tap at 70,50.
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
		// Timeline after the tap: 3.6 s has no sphere, 3.8 s has the first, 9.2 s still one, and
		// 9.4 s a second.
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
		// Starting at seconds = 10 (about 9.4 s into the run), each pass waits 1 s and adds 1. The
		// range 11 to 60 allows 1 to 50 waits, so a token must appear between about 10.4 s and
		// 59.4 s. A token already present, or none by then, fails the check.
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
		// A short horizontal swipe turns the container's forward vector. A distance above 0.2
		// between unit vectors shows a clear turn within 0.5 s.
		Assert.True(Vector3.Distance(heading, container.forward) > 0.2f);

		float speed = orbit.Velocity;
		Game.Do("swipe 500 100 500 400");
		Assert.True(orbit.Velocity > speed + 2);
		speed = orbit.Velocity;
		Game.Do("wait 2");
		// After the speed-up swipe, speed falls by PLAYER_VELOCITY_DRAG per second, so two seconds
		// remove twice that, compared to one decimal place.
		Assert.Equal(speed - 2 * SwipeVelocityAdjustment.PLAYER_VELOCITY_DRAG, orbit.Velocity, 1);

		IBankableCounter score = Get<PlayerScore>("Player").Score;
		float haul = score.Value;
		Game.Do("wait 1");
		Assert.True(score.Value > haul);
		while (orbit.Velocity > SwipeVelocityAdjustment.MIN_VELOCITY) Game.Do("swipe 500 500 500 50");
		// The opposite vertical swipe slows the player. Once speed is down to MIN_VELOCITY, the
		// unbanked haul is back to 0 within 0.1 s. If swipes never bring the speed that low, the
		// loop above does not end.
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
		// The first banking adds exactly one goal entry, holding the banked amount that BankedText
		// then shows.
		int banked = Current.Goals.Single();
		Assert.True(banked > 0);
		Assert.Contains("text BankedText (0.0, 0.0) \"" + banked + "\"", Game.Do("wait 0.1\nshow"));
		// Banking moves the goal more than one unit away from the player, and the countdown stays
		// off.
		Assert.True(Vector3.Distance(goal.transform.position, GameObject.Find("Player").transform.position) > 1);
		Assert.False(Get<GoalCountdownTimer>("Goal").enabled);

		// Ten zero-score goals make 11 entries, so the next banking is the 12th and starts the
		// countdown.
		Current.Goals.AddRange(new int[10]);
		Game.Do("wait 0.5");
		Near(goal);
		// No frame is run here after Near, so the 0.1 s wait does the banking; the countdown then
		// starts at 20. The run is still on 19.1 s after banking and over by 20.3 s.
		Assert.Contains("text CountdownTimerText (512.0, 489.6) \"20\"", Game.Do("wait 0.1\nshow"));
		Assert.Contains("mode: InGameMode", Game.Do("wait 19\nshow"));
		Assert.Contains("mode: GameOverMode", Game.Do("wait 1.2\nshow"));
	}

	[Fact] public void Power_ups_in_play_raise_the_shield_blast_spheres_claim_tokens_and_taps_pop_spheres() { Run(); }
	static void Power_ups_in_play_raise_the_shield_blast_spheres_claim_tokens_and_taps_pop_spheres_()
	{
		Game.Start();
		Game.Do(PLAY);
		string shielded = Game.Do(SHIELD_BUTTON + "\nwait 0.1\nshow");
		Assert.Contains("\"SHIELD 4\"", shielded);
		// At level 1 the shield lasts 10 s, shown as 9.9 after 0.1 s. Orb1 and Radar appear while
		// it is up.
		Assert.Contains("text ShieldCountdownTimer (440.3, 270.7) \"9.9\"", shielded);
		Assert.True(GameObject.Find("Orb1") && GameObject.Find("Radar"));
		GameObject sphere = NewAsteroid(17);
		Host.Frame();
		// A sphere 17 degrees ahead meets the shield in one frame. It is popped without costing
		// health, and Orb1 is gone after this single hit, matching the level-1 hit count of 1 on
		// the Shield details screen.
		Assert.False(sphere.activeSelf);
		Assert.Equal(1, Current.AsteroidsKilledByShield);
		Assert.Equal(10, Get<PlayerHealth>("Player").Health.Value);
		Assert.Null(GameObject.Find("Orb1"));

		GameObject near = NewAsteroid(20), far = NewAsteroid(180);
		Assert.Contains("\"BOMB 4\"", Game.Do(BOMB_BUTTON + "\nshow"));
		// The bomb pops the sphere 20 degrees ahead but not the one 180 degrees away, so its reach
		// is limited.
		Assert.False(near.activeSelf);
		Assert.True(far.activeSelf);
		Assert.Equal(1, Current.AsteroidsKilledByBomb);
		Assert.Equal(1, Current.BombsUsed);

		PowerUpToken token = Get<PowerUpTokenGenerator>("GameEngine").Spawn(PowerUpTokenType.Bomb);
		Near(token.gameObject);
		Assert.Contains("\"+1 BOMB\"", Game.Do("wait 0.1\nshow"));
		Assert.False(token.gameObject.activeSelf);
		// Claiming the bomb token restores the count that the bomb used: 4 becomes 5.
		Assert.Equal(5, Get<PlayerBomb>("Player").RemainingActivations);
		Assert.Equal(1, Current.PowerUpsClaimed);

		// By now only the far sphere is active, so every touch lands on it. Two taps leave it at
		// half scale, and the third pops it.
		Game.Do("touch Asteroid(Clone)\ntouch Asteroid(Clone)");
		Assert.Equal(0.5f, far.transform.localScale.x);
		Game.Do("touch Asteroid(Clone)");
		Assert.False(far.activeSelf);
		Assert.Equal(3, Current.AsteroidTaps);
		Assert.Equal(1, Current.AsteroidsKilledByTap);
	}

	[Fact] public void A_run_ends_when_spheres_take_the_health_and_the_game_over_screen_shows_the_scores() { Run(); }
	static void A_run_ends_when_spheres_take_the_health_and_the_game_over_screen_shows_the_scores_()
	{
		Game.Start();
		Game.Do(PLAY);
		Bank();
		string score = "\"" + Current.Goals.Single() + "\"";
		NewAsteroid();
		Host.Frame();
		// One sphere hit takes 2.5 of the 10 health.
		Assert.Equal(7.5f, Get<PlayerHealth>("Player").Health.Value);
		Assert.Contains("<SadExpression>", Game.Do("show"));
		string over = Die();
		Assert.Contains("mode: GameOverMode", over);
		// The run banked a single goal, so the total and the high score both equal it, and it is a
		// new high score. The first finished run also wins the Game On trophy.
		Assert.Contains("text TotalScore (512.0, 427.0) " + score, over);
		Assert.Contains("text HighScore (512.0, 129.0) " + score, over);
		Assert.Contains("\"NEW HIGH SCORE!\"", over);
		Assert.Contains("dialog: Awesome!: Game On trophy won!", over);
		Assert.Equal(1, PlayerPrefs.GetInt("Total_Attempts"));
		// After ok, the same centre tap starts another run from the game-over screen.
		Assert.Contains("mode: InGameMode", Game.Do("ok\ntap 512 300\nshow"));
	}

	[Fact] public void The_exit_button_leaves_a_run_or_the_tutorial_for_the_main_menu() { Run(); }
	static void The_exit_button_leaves_a_run_or_the_tutorial_for_the_main_menu_()
	{
		Game.Start();
		// The exit button returns to the menu after a 1.1 s transition. There, a tap at 90,200
		// opens the tutorial, whose exit button also leads back.
		Assert.Contains("mode: NewGameMode", Game.Do(PLAY + EXIT_BUTTON + "\nwait 1.1\nshow"));
		Assert.Contains("mode: TutorialMode", Game.Do("tap 90 200\nshow"));
		Assert.Contains("mode: NewGameMode", Game.Do(EXIT_BUTTON + "\nwait 1.1\nshow"));
	}

	[Fact] public void The_leaderboard_reports_the_best_score_and_shows_or_tells_when_sign_in_is_refused()
	{
		Run();
		// A second load refuses sign-in before Game.Start, so the same tap at 800,560 gives a
		// dialog and no leaderboard calls.
		Game.Isolated(typeof(JobTests), "LeaderboardRefused");
	}
	static void The_leaderboard_reports_the_best_score_and_shows_or_tells_when_sign_in_is_refused_()
	{
		Game.Start();
		Game.Do(PLAY);
		Bank();
		Die();
		string shown = Game.Do("ok\ntap 800 560\nshow");
		// The reported score is that of the attempt that just ended, read through Current.
		Assert.Contains("Social: reported score " + Current.Score + " to LEADERBOARD_ID_PLACEHOLDER", shown);
		Assert.Contains("Social: leaderboard shown", shown);
		Assert.DoesNotContain("dialog", shown);
	}
	static void LeaderboardRefused()
	{
		Social.AcceptsSignIn = false;
		Game.Start();
		Game.Do(PLAY);
		Die();
		string refused = Game.Do("ok\ntap 800 560\nshow");
		Assert.Contains("dialog: Could Not Show Leaderboard", refused);
		Assert.DoesNotContain("Social:", refused);
	}

	[Fact] public void The_tutorial_goes_through_every_step_to_a_run() { Run(); }
	static void The_tutorial_goes_through_every_step_to_a_run_()
	{
		Game.Start();
		Game.Do(MENU + "tap 90 200");
		GUIText dialogue = Get<GUIText>("DialogueText");
		string told = "";
		bool ready = false;
		// Each step is answered as its line asks; a timed line is waited out.
		for (int i = 0; i < 500 && !Get<InGameMode>("GameEngine").enabled; i++) {
			// The loop reads the current dialogue line on each pass. "told" keeps the last plain
			// line, so a later swipe prompt can pick its direction from what was asked. The
			// 500-pass limit stops a stuck tutorial.
			string line = dialogue.text;
			if (line.EndsWith("more...") || line.StartsWith("Swipe "))
				Game.Do(told.Contains("swipe down") ? "swipe 500 100 500 400" : "swipe 500 400 500 100");
			else if (line == "Try it!" || line.StartsWith("Slide "))
				Game.Do(told.Contains("left") ? "swipe 600 300 300 300" : "swipe 300 300 600 300");
			else if (line.StartsWith("Use the siren")) {
				Game.Do("swipe 500 100 500 400");
				// The siren step is met by speeding up and then banking at the goal.
				Bank();
			}
			else if (line.StartsWith("Activate my Shield"))
				Game.Do(SHIELD_BUTTON + "\nwait 10.5");
			else if (line.StartsWith("or blast"))
				Game.Do(BOMB_BUTTON);
			else if (line.StartsWith("Ready when you are")) {
				ready = true;
				// The GO button spans x 435 to 589 and y 403 to 518, so the tap at 512,460 is near
				// its centre (435 + 77, 403 + 57.5).
				Assert.Contains("button [435,403 154x115] \"GO\"", Game.Do("show\ntap 512 460"));
			} else {
				told = line;
				Game.Do("wait 0.5");
			}
		}
		Assert.True(ready);
		Assert.Contains("mode: InGameMode", Game.Do("show"));
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialComplete"));
		// The shield and bomb used in the tutorial leave both counts at 5.
		Assert.Equal(5, Get<PlayerShield>("Player").RemainingActivations);
		Assert.Equal(5, Get<PlayerBomb>("Player").RemainingActivations);
	}

	[Fact] public void The_trophies_screen_lists_20_trophies_with_won_markers_scrolls_and_exits_back() { Run(); }
	static void The_trophies_screen_lists_20_trophies_with_won_markers_scrolls_and_exits_back_()
	{
		// Marking Blitz as won before start means exactly one won marker has a real size. Every
		// other TrophyWonIcon line is drawn at 0x0, which the check below counts on.
		PlayerPrefs.SetInt("Trophy_Blitz", 1);
		Game.Start();
		string top = Game.Do(MENU + "tap 110 380\nwait 1.1\nshow");
		Assert.Contains("mode: TrophiesMode", top);
		Assert.Equal(20, Get<PlayerTrophies>("Player").Count);
		foreach (string shown in new[] { "\"Battering Ram\"", "\"Pop 10+ spheres with your shield on a run\"", "\"+20k\"", "\"Blitz\"", "<TrophyWonIcon>" })
			Assert.Contains(shown, top);
		Assert.Single(top.Split("\n"), line => line.Contains("<TrophyWonIcon>") && !line.Contains(" 0x0]"));
		// An upward swipe scrolls to the end of the list: Veteran shows and Battering Ram is out
		// of view.
		string bottom = Game.Do("swipe 500 500 500 100\nshow");
		Assert.Contains("\"Veteran\"", bottom);
		Assert.DoesNotContain("\"Battering Ram\"", bottom);
		Assert.Contains("mode: NewGameMode", Game.Do(EXIT_BUTTON + "\nwait 1.1\nshow"));
	}

	[Theory, InlineData("Shield", "1", "10", "1", "20"), InlineData("Bomb", "2", "n/a", "2.5", "n/a")]
	public void Power_up_details_show_the_levels_and_sell_through_the_store(string screen, string hits, string seconds, string nextHits, string nextSeconds)
	{
		Run(string.Join(",", screen, hits, seconds, nextHits, nextSeconds));
	}
	static void Power_up_details_show_the_levels_and_sell_through_the_store_(string expected)
	{
		// The fields are the screen name, then the current level's hits and seconds, then the next
		// level's. "n/a" stands where the bomb has no seconds.
		string[] e = expected.Split(',');
		string screen = e[0];
		Game.Start();
		string details = Game.Do(MENU + (screen == "Shield" ? "tap 925 200" : "tap 910 380") + "\nwait 1.1\nshow");
		Assert.Contains("mode: " + screen + "PowerUpDetailsMode", details);
		// Pairs of text-name suffix and expected value. Each pair is matched as "text
		// <screen><name> (position) \"value\"", whatever the position.
		string[] texts = { "CurrentLevelNumberText", "1", "CurrentLevelHitsCountText", e[1], "CurrentLevelSecondsCountText", e[2],
			"NextLevelNumberText", "2", "NextLevelHitsCountText", e[3], "NextLevelSecondsCountText", e[4], "RemainingCount", "005" };
		for (int i = 0; i < texts.Length; i += 2)
			Assert.Matches("text " + screen + texts[i] + " \\(.*\\) \"" + texts[i + 1] + "\"", details);
		Assert.Contains("button [397,173 230x230] \"UPGRADE\"", details);
		// Before TakesPayment is set, the purchase fails with a dialog.
		Assert.Contains("dialog: Purchase Failed", Game.Do("tap 307 505\nshow"));

		OpenIAB.TakesPayment = true;
		string bought = Game.Do("ok\ntap 307 505\nwait 0.1\nshow");
		Assert.Contains("dialog: Purchase Succeeded: mtv." + screen.ToLower() + "_pack.of5", bought);
		Assert.Matches("text " + screen + "RemainingCount .* \"010\"", bought);
		// Querying the inventory again still shows 010, so the purchase is not granted twice.
		OpenIAB.queryInventory();
		Assert.Contains("\"010\"", Game.Do("ok\nwait 0.1\nshow"));
		// The upgrade tap raises the power-up to level 2.
		Assert.Matches("text " + screen + "CurrentLevelNumberText .* \"2\"", Game.Do("tap 512 288\nwait 0.1\nshow"));
	}

	[Fact] public void The_no_ads_button_goes_to_the_store_and_goes_away_once_paid() { Run(); }
	static void The_no_ads_button_goes_to_the_store_and_goes_away_once_paid_()
	{
		Game.Start();
		Assert.Contains("dialog: Purchase Failed", Game.Do(MENU + "tap 200 50\nshow"));
		Assert.Contains("<NoAdsButton>", Game.Do("ok\nshow"));
		OpenIAB.TakesPayment = true;
		Assert.DoesNotContain("<NoAdsButton>", Game.Do("tap 200 50\nshow"));
	}

	[Fact] public void The_store_at_start_consumes_and_grants_a_purchase_left_over() { Run(); }
	static void The_store_at_start_consumes_and_grants_a_purchase_left_over_()
	{
		OpenIAB.TakesPayment = true;
		// A pack of 10 bought before start is consumed and granted at start, giving 5 + 10 = 15
		// bombs.
		OpenIAB.purchaseProduct("mtv.bomb_pack.of10", "");
		Game.Start();
		Assert.Equal(15, Get<PlayerBomb>("Player").RemainingActivations);
		Assert.Equal("com.google.play", OpenIAB.SkuMap.Keys.Single());
	}

	[Fact] public void Every_10th_game_over_asks_whether_help_is_needed_unless_trophies_were_won() { Run(); }
	static void Every_10th_game_over_asks_whether_help_is_needed_unless_trophies_were_won_()
	{
		// With 9 attempts saved, this run is the 10th. Game On is preset as won, so this game-over
		// wins Chocolate Teapot instead, and the trophy dialog takes the place of the help
		// question.
		PlayerPrefs.SetInt("Total_Attempts", 9);
		PlayerPrefs.SetInt("Trophy_Game On", 1);
		Game.Start();
		Game.Do(PLAY);
		string won = Die();
		Assert.Contains("dialog: Awesome!: Chocolate Teapot trophy won!", won);
		Assert.DoesNotContain("Need help?", Game.Do("ok\nshow"));
		// The reminder rests until the main menu opens again: a run left by the exit button counts.
		Get<PlayerStatistics>("Player").Total.Attempts = 18;
		// From 18 attempts, the run left by the exit button and the run that ends in Die bring the
		// count to the next tenth game-over, which asks for help once.
		Game.Do("tap 512 300\n" + EXIT_BUTTON + "\nwait 1.1\ntap 512 300");
		Assert.Contains("dialog: Need help?", Die());
		Assert.DoesNotContain("dialog", Game.Do("ok\nshow"));
	}

	[Fact] public void Brag_on_facebook_logs_in_posts_and_shows_the_logo() { Run(); }
	static void Brag_on_facebook_logs_in_posts_and_shows_the_logo_()
	{
		Game.Start();
		string bragged = Game.Do(MENU + "tap 100 540\nshow");
		// The post names a score of 0, since no run was played. Once it is posted, the brag button
		// gives way to the logo, and the login is saved in prefs.
		Assert.Contains("FB feed: I scored 0 points!", bragged);
		Assert.Contains("<RenvitraLogoTexture>", bragged);
		Assert.DoesNotContain("BRAG ON FACEBOOK!", bragged);
		Assert.Equal(1, PlayerPrefs.GetInt("FacebookLogin"));
	}

	[Fact] public void Effects_pop_run_on_the_shield_turn_round_the_goal_and_play_at_banking() { Run(); }
	static void Effects_pop_run_on_the_shield_turn_round_the_goal_and_play_at_banking_()
	{
		Game.Start();
		Game.Do(PLAY + SHIELD_BUTTON + "\nwait 0.1");
		GameObject ball = GameObject.Find("ElectricityBall(Clone)");
		// The shield's electricity ball is made a child of Orb1.
		Assert.Equal("Orb1", ball.transform.parent.gameObject.name);
		NewAsteroid(17);
		Host.Frame();
		GameObject pop = GameObject.Find("PopEffect(Clone)");
		Assert.True(pop.particleSystem.isPlaying);
		Game.Do("wait 1.6");
		// The pop effect is playing right after the hit and is deactivated by 1.6 s later.
		Assert.False(pop.activeSelf);

		Transform sign = GameObject.Find("BankSign").transform;
		Quaternion turned = sign.rotation;
		Game.Do("wait 0.5");
		// The bank sign turns by itself over half a second.
		Assert.NotEqual(turned.y, sign.rotation.y);
		Near(GameObject.Find("Goal"));
		Host.Frame();
		Assert.True(GameObject.Find("BankedParticles").particleSystem.isPlaying);
	}

	[Fact] public void Statistics_trophies_power_ups_and_levels_survive_a_restart()
	{
		string prefs = Game.NewPrefs();
		CultureInfo device = CultureInfo.CurrentCulture;
		// Culture is set on the test thread before the loads run, so saving and reading back must
		// not depend on the decimal separator.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a device that writes a decimal comma
		try {
			string before = (string)Run(prefs);
			// "1;" is the one saved attempt. The second load reads only the prefs file, so an
			// equal string means every listed value survived.
			Assert.StartsWith("1;", before);
			Assert.Equal(before, Game.Isolated(typeof(JobTests), "Progress", prefs));
		} finally {
			CultureInfo.CurrentCulture = device;
		}
	}
	static string Statistics_trophies_power_ups_and_levels_survive_a_restart_(string prefs)
	{
		Game.Start(prefs);
		Game.Do(PLAY + SHIELD_BUTTON);
		Bank();
		Die();
		Get<PlayerBomb>("Player").IncrementLevel();
		// The string is built in the same load after quitting.
		Host.Quit();
		return Progress(null);
	}
	static string Progress(string prefs)
	{
		// A null prefs argument keeps the running load; a path starts a new one on that file.
		// Fields are joined with ";" and lists within a field with "+".
		if (prefs != null) Game.Start(prefs);
		PlayerStatistics statistics = Get<PlayerStatistics>("Player");
		PlayerPowerUps powerUps = Get<PlayerPowerUps>("Player");
		return string.Join(";", statistics.Total.Attempts, string.Join("+", statistics.Total.Durations), statistics.Total.HighScore, statistics.Last.Score, statistics.Total.ShieldsUsed,
			powerUps.Shield.RemainingActivations, powerUps.Bomb.RemainingActivations, powerUps.Shield.Level.LevelNumber, powerUps.Bomb.Level.LevelNumber,
			string.Join("+", Get<PlayerTrophies>("Player").Cast<Trophy>().Where(t => t.HasWon()).Select(t => t.Name)));
	}
}
