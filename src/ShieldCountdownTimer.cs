/*
 * Shows the seconds left until ExpiryTime as on-screen text while enabled, then disables itself
 * and raises OnExpired once under a tenth of a second remains.
 */
using UnityEngine;

public class ShieldCountdownTimer : MonoBehaviour
{
    public float ExpiryTime;

    public delegate void ExpiredDelegate();
    public event ExpiredDelegate OnExpired;

    void Awake()
	{
	    float screenWidth = Screen.width;
	    float screenHeight = Screen.height;
        guiText.pixelOffset = new Vector2(screenWidth * 0.43f, screenHeight * 0.47f);
	}
	
	void OnEnable()
	{
        Debug.Log("COUNTDOWN ENABLED");
	}

	void OnDisable()
	{
        ExpiryTime = 0;
        guiText.text = string.Empty;
         Debug.Log("COUNTDOWN DISABLED");
	}

	void OnGUI()
	{
	    float timeDelta = ExpiryTime - Time.time;
	    // Negated, so a NaN difference also counts as expired; disabling clears the text and
	    // resets ExpiryTime.
	    if (!(timeDelta >= 0.1f))
	    {
	        enabled = false;
	        if (OnExpired != null) OnExpired();
	    }
	    else
	    {
            guiText.text = timeDelta.ToString("F1");
	    }
	}
}
