using System;
using UnityEngine;

// invokes the garbage collector when the mode is disabled
public class GC : MonoBehaviour {
	void Awake() {
		// Found by type name; if none exists, mode is null and the subscription throws.
		GameMode mode = this.gameObject.GetComponent("InGameMode") as GameMode;
		mode.OnModeDisable += () => {
			Debug.Log("Running GC");
			// Qualified because this class's own name GC hides System.GC.
			System.GC.Collect();						
		};
	}
}
