/*
 * Activates the TrophiesCamera and raises the mode-enable event from the transition-end callback.
 */
using UnityEngine;

public class BombPowerUpDetailsMode : PowerUpDetailsMode {
	protected override void OnEnable() {
		Cameras.Activate("TrophiesCamera", base.OnEnable);
	}
}
