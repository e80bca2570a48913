using UnityEngine;

/// <summary>
/// A sphere rolling over the planet at a random speed, from a random point and heading.
/// </summary>
public class Asteroid : MonoBehaviour {
	public GameObject PopEffectPrefab;
	// Degrees a second.
	public float MinVelocity = 10f;
	public float MaxVelocity = 30f;

	public PlanetaryGravity planetaryGravity { get; private set; }
	private Orbit orbit;

	void Awake() {
		planetaryGravity = GetComponent<PlanetaryGravity>();
		orbit = GetComponent<Orbit>();
	}

	void OnEnable() {
		orbit.Velocity = Random.Range(MinVelocity, MaxVelocity);
	}

	public void KillAndSpawn() {
		// Already off the planet: a second hit in the same frame pops nothing.
		if (transform.parent == null) {
			return;
		}
		CFX_SpawnSystem.GetNextObject(PopEffectPrefab, true).transform.position = transform.position;
		Kill();
	}

	/// <summary>
	/// Takes the asteroid off the planet and hands its container back to the pool.
	/// </summary>
	public void Kill() {
		GameObject container = transform.parent.gameObject;
		transform.parent = null;
		planetaryGravity.enabled = false;
		OrbitContainerPool.Recycle(container);
		gameObject.SetActive(false);
	}
}
