using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour {
	public Vector3 rotation;
	
	public Space space = Space.Self;
	
	// Update is called once per frame
	void Update() {
		// rotation is degrees per second per axis; scaling by deltaTime keeps speed independent of
		// frame rate.
		transform.Rotate(rotation*Time.deltaTime, space);
	}
}
