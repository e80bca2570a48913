/*
 * Stays for three seconds after it is enabled, then asks the mode manager to load the main menu.
 */
using UnityEngine;

public class SplashScreenMode : GameMode {
	private const float DURATION = 3f;

	private float expiryTime;

	protected override void OnEnable() {
		expiryTime = Time.time + DURATION;
		base.OnEnable();
	}

	void Update() {
		if (Time.time >= expiryTime) {
			GameModeManager.MainMenu();
		}
	}
}
