/*
 * Each frame, orbits this object around its parent's up axis at 120 degrees per second.
 */
using UnityEngine;

public class RotatingBankText : MonoBehaviour {
	private Transform goalTransform;

	void Awake() {
		goalTransform = transform.parent;
	}

	void Update() {
		transform.RotateAround(goalTransform.position, goalTransform.up, -120.0f * Time.deltaTime);
	}
}
