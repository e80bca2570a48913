/*
 * Shows a centered score window with a primary and two secondary buttons through Unity's
 * immediate-mode GUI. The constructor finds PlayerStatistics on the object named "Player" and
 * precomputes rectangles on a 1024x576 layout. Draw, run each GUI pass, styles the skin and opens
 * the window, whose body prints the scores and calls the callback of a clicked button.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable()]
public class ThreeButtonGui
{
    int primaryButtonWidth;
    int primaryButtonHeight;
    Rect primaryButtonRect;

    int secondaryButtonWidth;
    int secondaryButtonHeight;

    Rect leftSecondaryButtonRect;
    Rect rightSecondaryButtonRect;

    PlayerStatistics playerStatistics;

    public ICallable OnPrimaryButtonPressed = null;
    public ICallable OnLeftSecondaryButtonPressed = null;
    public ICallable OnRightSecondaryButtonPressed = null;

    public string PrimaryButtonText = string.Empty;

    public string LeftSecondaryButtonText = string.Empty;
    public string RightSecondaryButtonText = string.Empty;

    Rect WindowRect0;

    GUISkin guiSkin;

    public ThreeButtonGui(GUISkin guiSkin)
    {
        // Centered on the 1024x576 layout: Center(400, 490) gives x 312, y 46.
        WindowRect0 = Center(400, 490);

        this.guiSkin = guiSkin;

        // GameObject.Find returns null when no object is named Player, so construction then
        // throws.
        GameObject playerObj = GameObject.Find("Player");
        playerStatistics = playerObj.GetComponent<PlayerStatistics>();

        primaryButtonWidth = 341;
        primaryButtonHeight = 145;


        secondaryButtonWidth = 170;
        secondaryButtonHeight = 72;


        // Both secondary rects get y 255 + 72 (145 / 2 in integer math) = 327; left x = 427 - 85 =
        // 342, right x = 427 + 85 = 512.
        leftSecondaryButtonRect = Center(secondaryButtonWidth, secondaryButtonHeight);
        leftSecondaryButtonRect.x -= secondaryButtonWidth / 2;
        leftSecondaryButtonRect.y += primaryButtonHeight / 2;

        rightSecondaryButtonRect = Center(secondaryButtonWidth, secondaryButtonHeight);
        rightSecondaryButtonRect.x += secondaryButtonWidth / 2;
        rightSecondaryButtonRect.y += primaryButtonHeight / 2;

        primaryButtonRect = Center(primaryButtonWidth, primaryButtonHeight);
        primaryButtonRect.x = 0;
        primaryButtonRect.y -= secondaryButtonHeight / 2;
    }

    Rect Center(int width, int height)
    {
        return new Rect(
              1024 / 2 - width / 2
            , 576 / 2 + 3 - height / 2
            , width
            , height);
    }

    public virtual void Draw()
    {
        // These writes change the passed-in skin object itself, so every other user of that
        // GUISkin sees them.
        guiSkin.button.fontSize = 25;
        guiSkin.button.margin.bottom = 5;
        GUI.skin = guiSkin;

        WindowRect0 = GUI.Window(0, WindowRect0, delegate(int id) { MyWindow0(); }, string.Empty);
    }

    public virtual void MyWindow0()
    {
        // Display high score
        GUILayout.Label("HI SCORE: " + playerStatistics.Total.HighScore);
        GUILayout.Space(25 / 3);
        GUILayout.Label("LAST SCORE: " + playerStatistics.Last.Score);

        // Primary button
        GUILayout.BeginHorizontal();
        // GUILayout.Button is true only on the pass where the click happens; an unset callback
        // makes the click do nothing.
        if (GUILayout.Button(PrimaryButtonText) && OnPrimaryButtonPressed != null) OnPrimaryButtonPressed.Call(new object[0]);

        GUILayout.EndHorizontal();

        // Secondary buttons
        GUILayout.BeginHorizontal();
        if (GUILayout.Button(LeftSecondaryButtonText) && OnLeftSecondaryButtonPressed != null) OnLeftSecondaryButtonPressed.Call(new object[0]);

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(RightSecondaryButtonText) && OnRightSecondaryButtonPressed != null) OnRightSecondaryButtonPressed.Call(new object[0]);

        GUILayout.EndHorizontal();
    }
}
