using UnityEngine;

/// <summary>
/// Each tap shrinks the asteroid by ShrinkStep of its full size; the tap that takes it below
/// MinSize pops it.
/// </summary>
public class AsteroidTap : MonoBehaviour {
	public float ShrinkStep = 0.25f;
	public float MinSize = 0.5f;

	private Vector3 fullScale;
	private float size;
	private Asteroid asteroid;
	private PlayerStatistics playerStatistics;

	void Awake() {
		fullScale = transform.localScale;
		asteroid = GetComponent<Asteroid>();
		playerStatistics = GameObject.Find("Player").GetComponent<PlayerStatistics>();
	}

	void OnEnable() {
		size = 1f;
		transform.localScale = fullScale;
	}

	void OnMouseDown() {
		// Taps arrive while disabled too (the menu's decorative asteroids) and are ignored.
		if (enabled) {
			playerStatistics.Current.AsteroidTaps++;
			size -= ShrinkStep;
			if (size < MinSize) {
				playerStatistics.Current.AsteroidsKilledByTap++;
				asteroid.KillAndSpawn();
			} else {
				transform.localScale = fullScale * size;
			}
		}
	}
}
