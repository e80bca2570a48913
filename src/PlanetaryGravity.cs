using UnityEngine;

/// <summary>
/// Keeps the object on the planet's surface as the child of an orbit container: the container's up
/// axis points at the object and its forward axis is the object's heading.
/// </summary>
public class PlanetaryGravity : MonoBehaviour {
	// Height of the object above the planet's centre.
	public float Radius = 5f;

	/// <summary>
	/// The axis Orbit turns the container about to move the object forward.
	/// </summary>
	public Vector3 CrossProduct { get; private set; }

	void OnEnable() {
		if (transform.parent == null) {
			transform.parent = OrbitContainerPool.Get().transform;
			transform.localPosition = new Vector3(0, Radius, 0);
			transform.localRotation = Quaternion.identity;
		}
		UpdateCrossProduct();
	}

	public void MoveToRandomPoint() {
		transform.parent.rotation = Random.rotation;
		UpdateCrossProduct();
	}

	public void UpdateCrossProduct() {
		Transform container = transform.parent;
		CrossProduct = Vector3.Cross(container.up, container.forward);
	}
}
