/*
 * Turns this object every frame to face Target's transform.
 */
using UnityEngine;

public class FocusOnTarget : MonoBehaviour {
	public GameObject Target;

	void Update() {
		transform.LookAt(Target.transform);
	}
}
