/*
 * Shield version of the details screen. It links the upgrade and pack buttons to their purchases
 * and follows its mode's enable and disable events. It reads level and activation data from the
 * player's shield.
 */
using UnityEngine;

public class ShieldPowerUpDetailsMeta : PowerUpDetailsMeta {
    GameMode shieldPowerUpDetailsMode;
    PlayerShield playerShield;

    protected override void Awake() {
        playerShield = Player.GetComponent<PlayerShield>();
        shieldPowerUpDetailsMode = GameEngine.GetComponent<ShieldPowerUpDetailsMode>();


        // Each tap goes straight to a purchase call; the base class raises these events from
        // OnGUI.
        OnUpgradeTap += ShieldLevelUpgrade.Plus1.Buy;
        Of5Tap += ShieldsPack.Of5.Buy;
        Of10Tap += ShieldsPack.Of10.Buy;
        Of25Tap += ShieldsPack.Of25.Buy;
        Of50Tap += ShieldsPack.Of50.Buy;
        Of100Tap += ShieldsPack.Of100.Buy;


        shieldPowerUpDetailsMode.OnModeEnable += delegate {
            enabled = true;
        };
        shieldPowerUpDetailsMode.OnModeDisable += delegate {
            enabled = false;
        };

        // Refreshes only while the screen is visible; OnEnable refreshes anyway each time the
        // screen opens.
        playerShield.OnLevelUp += delegate(ShieldLevel level) {
            if (enabled) {
                UpdateLevelDependentLabels();
            }
        };
        playerShield.OnRemainingActivationsChange += delegate(int remainingActivations) {
            if (enabled) {
                UpdateRemainingActivationDependentLabels();
            }
        };


        // Called last because the base Awake calls IsMaxed, which needs playerShield set above.
        base.Awake();
    }

    protected override bool IsMaxed() {
        return playerShield.IsMaxed();
    }

    protected override int GetRemainingActivations() {
        return playerShield.RemainingActivations;
    }


	protected override void UpdateLevelDependentLabels() {
        ShieldLevel currentLevel = playerShield.Level;


        CurrentLevelNumberText.text = string.Concat(currentLevel.LevelNumber, string.Empty);
        CurrentLevelHitsCountText.text = string.Concat(currentLevel.Strength, string.Empty);

        float currentLevelDuration = currentLevel.Duration;
        // A level without a time limit shows as "n/a".
        CurrentLevelSecondsCountText.text = currentLevelDuration == ShieldLevel.NO_TIME_LIMIT ?
            "n/a" : string.Concat(currentLevelDuration, string.Empty);


        if (!IsMaxed()) {
            // Uses the current level number as the index of the next level in SHIELD_LEVELS. The
            // branch is skipped once the shield is maxed.
            ShieldLevel nextLevel = playerShield.SHIELD_LEVELS[playerShield.Level.LevelNumber];


            NextLevelNumberText.text = string.Concat(nextLevel.LevelNumber, string.Empty);
            NextLevelHitsCountText.text = string.Concat(nextLevel.Strength, string.Empty);

            float nextLevelDuration = nextLevel.Duration;
            NextLevelSecondsCountText.text = nextLevelDuration == ShieldLevel.NO_TIME_LIMIT ?
                "n/a" : string.Concat(nextLevelDuration, string.Empty);
        }
    }
}
