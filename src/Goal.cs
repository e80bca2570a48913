/*
 * On start, enables this object's planetary gravity and moves the object to a random point.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	void Start() {
		PlanetaryGravity planetaryGravity = gameObject.GetComponent<PlanetaryGravity>();
		planetaryGravity.enabled = true;
		planetaryGravity.MoveToRandomPoint();
	}
}
