/*
 * Fills the shared power-up details screen with the bomb's data: its buttons buy bomb upgrades and
 * packs, it runs only while BombPowerUpDetailsMode is on, and level or bomb-count changes refresh
 * its labels only while it is enabled.
 */
using UnityEngine;

public class BombPowerUpDetailsMeta : PowerUpDetailsMeta {
	GameMode bombPowerUpDetailsMode;
	PlayerBomb playerBomb;

	protected override void Awake() {
		playerBomb = Player.GetComponent<PlayerBomb>();
		bombPowerUpDetailsMode = GameEngine.GetComponent<BombPowerUpDetailsMode>();

		OnUpgradeTap += BombLevelUpgrade.Plus1.Buy;
		Of5Tap += BombsPack.Of5.Buy;
		Of10Tap += BombsPack.Of10.Buy;
		Of25Tap += BombsPack.Of25.Buy;
		Of50Tap += BombsPack.Of50.Buy;
		Of100Tap += BombsPack.Of100.Buy;

		// The meta's enabled state follows the mode, and that state is what the two handlers below
		// test.
		bombPowerUpDetailsMode.OnModeEnable += delegate {
			enabled = true;
		};
		bombPowerUpDetailsMode.OnModeDisable += delegate {
			enabled = false;
		};

		playerBomb.OnLevelUp += delegate(BombLevel level) {
			if (enabled) {
				UpdateLevelDependentLabels();
			}
		};
		playerBomb.OnRemainingActivationsChange += delegate(int remainingActivations) {
			if (enabled) {
				UpdateRemainingActivationDependentLabels();
			}
		};

		base.Awake();
	}

	protected override bool IsMaxed() {
		return playerBomb.IsMaxed();
	}

	protected override int GetRemainingActivations() {
		return playerBomb.RemainingActivations;
	}

	/// <summary>
	/// The hits line shows the blast radius; a bomb has no duration, so seconds read "n/a".
	/// </summary>
	protected override void UpdateLevelDependentLabels() {
		BombLevel currentLevel = playerBomb.Level;
		// Concatenating with an empty string turns the number into text; level 3 shows as "3".
		CurrentLevelNumberText.text = string.Concat(currentLevel.LevelNumber, string.Empty);
		CurrentLevelHitsCountText.text = string.Concat(currentLevel.Radius, string.Empty);
		CurrentLevelSecondsCountText.text = "n/a";

		// On the last level there is no next level, so the next-level texts keep whatever they
		// last showed.
		if (!IsMaxed()) {
			// Level numbers start at one, so indexing by the current number gives the next level.
			BombLevel nextLevel = playerBomb.BOMB_LEVELS[currentLevel.LevelNumber];
			NextLevelNumberText.text = string.Concat(nextLevel.LevelNumber, string.Empty);
			NextLevelHitsCountText.text = string.Concat(nextLevel.Radius, string.Empty);
			NextLevelSecondsCountText.text = "n/a";
		}
	}
}
