/*
 * Shows a short centred text message for three seconds. Setting Text restarts the timer and turns
 * the component on. On the first frame after each change, OnGUI measures the text and centres it
 * horizontally. It then draws the message until the expiry time and disables itself. Leaving
 * in-game mode also switches it off.
 */
using UnityEngine;

public class PowerUpTokenNotification : MonoBehaviour {
    private const int POWER_UP_TOKEN_NOTIFICATION_FONT_SIZE = 26;
    private const float POWER_UP_TOKEN_NOTIFICATION_DURATION = 3;

    public GameObject GameEngine;
    public Font PowerUpTokenNotificationFont;

    float HALF_SCREEN_WIDTH, POWER_UP_TOKEN_NOTIFICATION_Y;
    
    GUIStyle powerUpTokenNotificationStyle;
    Rect powerUpTokenNotificationRect;
    GUIContent powerUpTokenNotification;

    float powerUpTokenNotificationExpiry;
    bool newNotification;

    /// <summary>
    /// Setting the text restarts the notice: it resets the expiry, turns the component on, and
    /// marks the width for re-measuring.
    /// </summary>
    public string Text {
        get { return powerUpTokenNotification.text; }
        // OnEnable is called directly because enabling a component that is already enabled does
        // not run it again, and every new message must restart the timer.
        set {
            powerUpTokenNotification.text = value;
            newNotification = true;
            OnEnable();
            enabled = true;
        }
    }

    void Awake() {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        HALF_SCREEN_WIDTH = screenWidth / 2f;
        POWER_UP_TOKEN_NOTIFICATION_Y = screenHeight * .4f;


        powerUpTokenNotificationStyle = new GUIStyle();
        powerUpTokenNotificationStyle.font = PowerUpTokenNotificationFont;
        powerUpTokenNotificationStyle.fontSize = DeviceBasedSizing.Font(POWER_UP_TOKEN_NOTIFICATION_FONT_SIZE);
        powerUpTokenNotificationStyle.alignment = TextAnchor.MiddleCenter;
        powerUpTokenNotificationStyle.normal.textColor = Color.white;

        powerUpTokenNotification = new GUIContent();

        // Width starts at zero and is measured later in OnGUI, where GUI layout calls are allowed.
        powerUpTokenNotificationRect = new Rect(HALF_SCREEN_WIDTH, POWER_UP_TOKEN_NOTIFICATION_Y, 0, POWER_UP_TOKEN_NOTIFICATION_FONT_SIZE);


        GameEngine.GetComponent<InGameMode>().OnModeDisable += delegate {
            enabled = false;
        };
    }

    void OnEnable() {
        // A message set at time 10 stays up until time 13.
        powerUpTokenNotificationExpiry = 
            Time.time + POWER_UP_TOKEN_NOTIFICATION_DURATION;

    }
    void OnGUI() {
        if (Time.time < powerUpTokenNotificationExpiry) {
            if (newNotification) {
                Rect size = GUILayoutUtility.GetRect(powerUpTokenNotification, powerUpTokenNotificationStyle);
                // Centres the rectangle on the half-width point; a message 200 wide starts 100
                // left of the middle.
                powerUpTokenNotificationRect.x = HALF_SCREEN_WIDTH - (size.width/2f);
                powerUpTokenNotificationRect.width = size.width;
                newNotification = false;
            }

            GUI.Label(powerUpTokenNotificationRect, powerUpTokenNotification, powerUpTokenNotificationStyle);
        } else {
            enabled = false;
        }
    }
}
