using UnityEngine;

public class TrophiesMode : GameMode {
	protected override void OnEnable() {
		// Enable events fire after the camera transition.
		Cameras.Activate("TrophiesCamera", base.OnEnable);
	}
}
