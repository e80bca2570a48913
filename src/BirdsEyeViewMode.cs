/*
 * While enabled, spawns an asteroid with tapping switched off every 0.375 s, starting at once,
 * until twelve have spawned; disabling cancels spawning and removes all asteroids.
 */
using UnityEngine;

public class BirdsEyeViewMode : GameMode {
	private int invokeCount;
	private int MAX_INVOKES = 12;

	protected override void OnEnable() {
		invokeCount = 0;
		InvokeRepeating("GenerateAsteroid", 0f, 0.375f);
		base.OnEnable();
	}

	protected override void OnDisable() {
		CancelInvoke("GenerateAsteroid");
		AsteroidGenerator.KillAll();
		base.OnDisable();
	}

	void GenerateAsteroid() {
		invokeCount++;
		Asteroid asteroid = AsteroidGenerator.Spawn();
		MonoBehaviour asteroidTap = asteroid.GetComponent("AsteroidTap") as MonoBehaviour;
		asteroidTap.enabled = false;
		// The twelfth spawn lands 11 × 0.375 = 4.125 s after the first.
		if (invokeCount == MAX_INVOKES) {
			CancelInvoke("GenerateAsteroid");
		}
	}
}
