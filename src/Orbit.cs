using UnityEngine;

/// <summary>
/// Moves the object forward over the planet by turning its orbit container.
/// </summary>
public class Orbit : MonoBehaviour {
	// Degrees a second.
	public float Velocity;

	public PlanetaryGravity planetaryGravity { get; private set; }

	void Awake() {
		planetaryGravity = GetComponent<PlanetaryGravity>();
	}

	void Update() {
		Transform container = transform.parent;
		container.RotateAround(container.position, planetaryGravity.CrossProduct, Velocity * Time.deltaTime);
	}
}
