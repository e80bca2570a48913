/*
 * Activates the TrophiesCamera and raises the mode-enable event when that transition ends.
 */
using UnityEngine;

public class ShieldPowerUpDetailsMode : PowerUpDetailsMode {
	protected override void OnEnable() {
		Cameras.Activate("TrophiesCamera", base.OnEnable);
	}
}
