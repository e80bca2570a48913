/*
 * Caps the frame rate at 30 on Awake and reports debug builds as test mode.
 */
using UnityEngine;
 
public class AppSettings : MonoBehaviour {
	
	public static bool TestMode {
		get {
			return Debug.isDebugBuild;
		}
	}
	
    void Awake() {
        Application.targetFrameRate = 30;
        Debug.Log("FRAMERATE " + Application.targetFrameRate);
    }

}
