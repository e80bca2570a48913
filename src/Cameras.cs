using UnityEngine;

/// <summary>
/// Switches the view; each switch is a short transition of game time, after which the caller's
/// callback runs. A new switch drops the callback of one still under way.
/// </summary>
public class Cameras : MonoBehaviour {
	private const float TRANSITION_DURATION = 1f;

	public delegate void CameraTransitionStartDelegate();
	public event CameraTransitionStartDelegate OnCameraTransitionStart;

	public delegate void CameraTransitionEndDelegate();
	private CameraTransitionEndDelegate onTransitionEnd;

	// Null until the first switch: the game opens in the bird's-eye view.
	private string currentView;

	public bool IsInBirdsEyeViewMode {
		get { return currentView != "InGameCamera" && currentView != "TrophiesCamera"; }
	}

	public void Activate(string name) {
		Activate(name, null);
	}

	public void Activate(string name, CameraTransitionEndDelegate onEnd) {
		if (OnCameraTransitionStart != null) {
			OnCameraTransitionStart();
		}
		currentView = name;
		CancelInvoke("EndTransition");
		onTransitionEnd = onEnd;
		Invoke("EndTransition", TRANSITION_DURATION);
	}

	void EndTransition() {
		CameraTransitionEndDelegate onEnd = onTransitionEnd;
		onTransitionEnd = null;
		if (onEnd != null) {
			onEnd();
		}
	}
}
