using UnityEngine;

/// <summary>
/// Scales the design layout of 1024x576 pixels to the device's screen.
/// </summary>
public static class DeviceBasedSizing {
	private const float DESIGN_WIDTH = 1024f;
	private const float DESIGN_HEIGHT = 576f;

	public static float ScaleX(float v) {
		return v * Screen.width / DESIGN_WIDTH;
	}

	public static float ScaleY(float v) {
		return v * Screen.height / DESIGN_HEIGHT;
	}

	public static int Font(int size) {
		return Mathf.RoundToInt(ScaleY(size));
	}

	/// <summary>
	/// GUI position (from the top left) of a touch that began this frame, or null.
	/// </summary>
	public static Vector2? InputPosition {
		get {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began) {
					return new Vector2(touch.position.x, Screen.height - touch.position.y);
				}
			}
			return null;
		}
	}
}
