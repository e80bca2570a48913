/*
 * Lays out and draws a details screen for one kind of upgrade. Subclasses say whether the upgrade
 * is maxed and how many activations remain. Awake measures the screen once and places every text
 * object. It picks either a two-column current/next layout or a single current-level column, based
 * on IsMaxed at that moment. OnEnable refreshes and shows the texts, OnGUI draws the buttons and
 * forwards taps through the events, and OnDisable hides everything again.
 */
using UnityEngine;

/// <summary>
/// A template method class to display details about "PowerUps" (a term used here to refer to
/// performance upgrades).
/// 
/// Provides: an [UPGRADE] button, and 5 different pack buttons.
///  * When tapped, each button raises an event that other components can register w/.
/// 
/// 
/// Depends On:
///  * GameEngine = A GameObject w/ a 'Cameras' component attached; this meta disables itself
///    when a camera transition starts.
/// </summary>
public abstract class PowerUpDetailsMeta : MonoBehaviour {
    public delegate void UpgradeTapDelegate();
    public event UpgradeTapDelegate OnUpgradeTap;

    /// <summary>
    /// Sizes the packs array and the spacing maths in InitPacks. OnGUI, however, draws packs 0 to 4
    /// by hand.
    /// </summary>
    private const int NUMBER_OF_PACKS = 5;
    public delegate void PackTapDelegate();
    public event PackTapDelegate Of5Tap;
    public event PackTapDelegate Of10Tap;
    public event PackTapDelegate Of25Tap;
    public event PackTapDelegate Of50Tap;
    public event PackTapDelegate Of100Tap;

    public GameObject GameEngine;
    public GameObject Player;
    private Cameras Cameras;
    public GUIText TitleText;
    public GUITexture Icon;
    public GUIText RemainingCountText;
    public GUIText RemainingCount;
    public GUIText GetMoreText;

    public GUIText CurrentLevelText, CurrentLevelNumberText;
    public GUIText CurrentLevelHitsText, CurrentLevelHitsCountText;
    public GUIText CurrentLevelSecondsText, CurrentLevelSecondsCountText;
    public GUIText NextLevelText, NextLevelNumberText;
    public GUIText NextLevelHitsText, NextLevelHitsCountText;
    public GUIText NextLevelSecondsText, NextLevelSecondsCountText;
    /// <summary>
    /// Screen rectangles of the pack buttons, filled left to right by InitPacks and read by OnGUI.
    /// </summary>
    Rect[] packs = new Rect[NUMBER_OF_PACKS];


    public GUISkin UpgradeButtonGUISkin;
    public Font Font;
    public Texture2D PacksBackground;


    Rect upgradeButtonRect, packsLabel;
    GUIStyle packsButtonStyle;
    GUIStyle upgradeButtonStyle;

    /// <summary>
    /// Set in Awake to two tenths of the screen width; AlignGUI uses it to place each level number
    /// to the right of its title.
    /// </summary>
    float xDistanceBetweenLevelTitleAndLevelNumber;
    float tenthOfScreenWidth;
    float actualScreenWidth, actualScreenHeight;

    /// <summary>
    /// A subclass that overrides this must set up whatever IsMaxed reads before calling it, because
    /// the layout branch below calls IsMaxed.
    /// </summary>
    protected virtual void Awake() {
        Cameras = GameEngine.GetComponent<Cameras>();


        actualScreenWidth = Screen.width;
        actualScreenHeight = Screen.height;
        // Screen size is read only here, so the layout stays as measured at Awake.
        tenthOfScreenWidth = actualScreenWidth * .1f;
        xDistanceBetweenLevelTitleAndLevelNumber = tenthOfScreenWidth * 2;

        // Upgrade Button
        float buttonWidthAndHeight = actualScreenWidth * .225f;
        float centeredButtonOffset = buttonWidthAndHeight/2f;
        float halfScreenWidth = actualScreenWidth/2f;
        float halfScreenHeight = actualScreenHeight/2f;

        upgradeButtonStyle = new GUIStyle();
        upgradeButtonStyle.font = Font;
        upgradeButtonStyle.fontSize = DeviceBasedSizing.Font(35);
        upgradeButtonStyle.alignment = TextAnchor.MiddleCenter;
        upgradeButtonStyle.stretchWidth = true;
        upgradeButtonStyle.normal.textColor = Color.white;
        upgradeButtonStyle.normal.background = PacksBackground;
        upgradeButtonStyle.imagePosition = ImagePosition.ImageLeft;
        // A square 22.5% of the screen width on each side, centred on the screen. On a 1000x600
        // screen it is 225 wide and placed at (387.5, 187.5).
        upgradeButtonRect = new Rect(halfScreenWidth - centeredButtonOffset, halfScreenHeight - centeredButtonOffset, buttonWidthAndHeight, buttonWidthAndHeight);


        // Title, Icon, Remaining Count, & Get More...
        float titleX = actualScreenWidth * .5f + DeviceBasedSizing.ScaleX(50);
        float titleY = actualScreenHeight * .9f;
        TitleText.pixelOffset = new Vector2(titleX, titleY);

        float iconXAndYDimensions = DeviceBasedSizing.ScaleX(100);
        float iconX = actualScreenWidth * .375f;
        float iconY = titleY - iconXAndYDimensions/2f;
        Icon.pixelInset = new Rect (
            iconX,
            iconY,
            iconXAndYDimensions,
            iconXAndYDimensions
        );

        float remainingCountX = actualScreenWidth - DeviceBasedSizing.ScaleX(20);
        float remainingCountY = actualScreenHeight - DeviceBasedSizing.ScaleY(20);
        RemainingCount.pixelOffset = new Vector2 (
            remainingCountX,
            remainingCountY
        );
        RemainingCountText.pixelOffset = RemainingCount.pixelOffset;
        
        
        float getMoreX = DeviceBasedSizing.ScaleX(40);
        float getMoreY = actualScreenHeight * .075f;
        GetMoreText.pixelOffset = new Vector2(getMoreX, getMoreY);

        // Current Level & Next Level
        if (IsMaxed()) {
            CenterCurrentLevel();
        } else {
            float xOffset = tenthOfScreenWidth;
            float currentLevelY = actualScreenHeight * .675f;
            AlignGUI (
                xOffset,
                currentLevelY,
                CurrentLevelText,
                CurrentLevelNumberText,
                CurrentLevelHitsText,
                CurrentLevelHitsCountText,
                CurrentLevelSecondsText,
                CurrentLevelSecondsCountText
            );


            // The next-level column starts 55% of the width further right; on a 1000-pixel screen
            // the two columns start at 100 and 650.
            xOffset += actualScreenWidth*.55f;
            AlignGUI(
                xOffset,
                currentLevelY,
                NextLevelText,
                NextLevelNumberText,
                NextLevelHitsText,
                NextLevelHitsCountText,
                NextLevelSecondsText,
                NextLevelSecondsCountText
            );
        }


        // Pack Grid
        InitPacks();
    }

    /// <summary>
    /// Places a title, its value and two labelled lines as one block, with the title at (x, y).
    /// Example on a 1000x600 screen with x=100, y=405: the value goes 200 to the right and a scaled
    /// 20 lower. The first line moves to x=200 and drops 120 to y=285. The second line drops a
    /// further 100 to y=185. In each line the label sits a scaled 25 right of its value, and the
    /// value a scaled 25 below the label.
    /// </summary>
    void AlignGUI(
        float x,
        float y,
        GUIText titleText,
        GUIText titleValue,
        GUIText line1Text,
        GUIText line1Value,
        GUIText line2Text,
        GUIText line2Value
    ) {
        titleText.pixelOffset = new Vector2 (
            x,
            y
        );


        float heightBetweenTitleAndSubItem = actualScreenHeight * .2f;
        float heightBetweenSubItems = actualScreenHeight/6f;

        titleValue.pixelOffset = new Vector2 (
            x + xDistanceBetweenLevelTitleAndLevelNumber,
            y - DeviceBasedSizing.ScaleY(20)
        );

        x += tenthOfScreenWidth;
        y -= heightBetweenTitleAndSubItem;

        line1Text.pixelOffset = new Vector2(
            x + DeviceBasedSizing.ScaleX(25),
            y
        );
        line1Value.pixelOffset = new Vector2(
            x,
            y - DeviceBasedSizing.ScaleY(25)
        );

        y -= heightBetweenSubItems;

        line2Text.pixelOffset = new Vector2(
            x + DeviceBasedSizing.ScaleX(25),
            y
        );
        line2Value.pixelOffset = new Vector2(
            x,
            y - DeviceBasedSizing.ScaleY(25)
        );
    }

    /// <summary>
    /// Splits the width into a 20% column on the left, a 50% strip of five equal square buttons,
    /// and 30% of padding shared among six gaps. On a 1000-pixel screen each button is 100 wide
    /// with 50-pixel gaps, so the buttons start at 250, 400, 550, 700 and 850.
    /// </summary>
    void InitPacks() {
        float packSubmenuWidth = actualScreenWidth * .2f;
        float packGridWidth = actualScreenWidth * .5f;
        float paddingWidth = actualScreenWidth * .3f;
        float xPadding = paddingWidth/(NUMBER_OF_PACKS + 1);
        float width = packGridWidth/NUMBER_OF_PACKS;
        float height = width;

        float x = packSubmenuWidth;
        // Unity GUI rectangles count y down from the top, so this puts the row of packs a scaled
        // 20 above the bottom edge.
        float y = actualScreenHeight - (DeviceBasedSizing.ScaleY(20) + height);
        for(int i = 0; i < packs.Length; i++) {
            x += xPadding;
            packs[i] = new Rect(x, y, width, height);
            x += width;
        }


        packsButtonStyle = new GUIStyle();
        packsButtonStyle.fontSize = DeviceBasedSizing.Font(40);
        packsButtonStyle.alignment = TextAnchor.MiddleCenter;
        packsButtonStyle.normal.textColor = Color.white;
        packsButtonStyle.font = Font;
        packsButtonStyle.imagePosition = ImagePosition.ImageAbove;


        packsLabel = new Rect(0, y + DeviceBasedSizing.ScaleY(30), packSubmenuWidth, packsButtonStyle.fontSize);
    }

    /// <summary>
    /// Decides the Awake layout and also whether the upgrade button and the next-level texts
    /// appear.
    /// </summary>
    protected abstract bool IsMaxed();
    /// <summary>
    /// Called from OnEnable before the texts are switched on, so the values are current when they
    /// appear.
    /// </summary>
    protected virtual void UpdateLevelDependentLabels() {
        // No-op. Should be overridden by subclasses.
    }

    protected abstract int GetRemainingActivations();
    protected virtual void UpdateRemainingActivationDependentLabels() {
        // The "000" format pads to three digits, so 7 activations read "007".
        RemainingCount.text = GetRemainingActivations().ToString("000");
    }

    protected virtual void OnEnable() {
        // Unsubscribed again on disable, so the screen shuts itself off as soon as a camera
        // transition begins.
        Cameras.OnCameraTransitionStart += OnDisabling;

        UpdateRemainingActivationDependentLabels();
        UpdateLevelDependentLabels();

        TitleText.enabled = Icon.enabled = GetMoreText.enabled = RemainingCountText.enabled = RemainingCount.enabled = 
            CurrentLevelText.enabled = CurrentLevelNumberText.enabled =
                CurrentLevelHitsText.enabled = CurrentLevelHitsCountText.enabled =
                    CurrentLevelSecondsText.enabled = CurrentLevelSecondsCountText.enabled = true;

        // Next-level texts appear only while there is another level to reach.
        if (!IsMaxed()) {
            NextLevelText.enabled = NextLevelNumberText.enabled =
                NextLevelHitsText.enabled = NextLevelHitsCountText.enabled =
                    NextLevelSecondsText.enabled = NextLevelSecondsCountText.enabled = true;
        }
    }

    /// <summary>
    /// Lays the block out from the screen's midpoint with AlignGUI, then shifts every current-level
    /// text a scaled 125 to the left.
    /// </summary>
    protected void CenterCurrentLevel() {
        float x = actualScreenWidth * .5f;
        float currentLevelY = actualScreenHeight * .675f;

        HideNextLevel();
        AlignGUI (
            x,
            currentLevelY,
            CurrentLevelText,
            CurrentLevelNumberText,
            CurrentLevelHitsText,
            CurrentLevelHitsCountText,
            CurrentLevelSecondsText,
            CurrentLevelSecondsCountText
        );

        float margin = DeviceBasedSizing.ScaleX(125);
        CurrentLevelText.pixelOffset = new Vector2(CurrentLevelText.pixelOffset.x - margin, CurrentLevelText.pixelOffset.y);
        CurrentLevelNumberText.pixelOffset = new Vector2(CurrentLevelNumberText.pixelOffset.x - margin, CurrentLevelNumberText.pixelOffset.y);
        CurrentLevelHitsText.pixelOffset = new Vector2(CurrentLevelHitsText.pixelOffset.x - margin, CurrentLevelHitsText.pixelOffset.y);
        CurrentLevelHitsCountText.pixelOffset = new Vector2(CurrentLevelHitsCountText.pixelOffset.x - margin, CurrentLevelHitsCountText.pixelOffset.y);
        CurrentLevelSecondsText.pixelOffset = new Vector2(CurrentLevelSecondsText.pixelOffset.x - margin, CurrentLevelSecondsText.pixelOffset.y);
        CurrentLevelSecondsCountText.pixelOffset = new Vector2(CurrentLevelSecondsCountText.pixelOffset.x - margin, CurrentLevelSecondsCountText.pixelOffset.y);
    }

    void HideNextLevel() {
        NextLevelText.enabled = NextLevelNumberText.enabled =
            NextLevelHitsText.enabled = NextLevelHitsCountText.enabled =
                NextLevelSecondsText.enabled = NextLevelSecondsCountText.enabled = false;
    }

    /// <summary>
    /// Runs when a camera transition starts. Setting enabled to false then runs OnDisable; its
    /// second unsubscribe is harmless, because removing a handler that is not attached does nothing
    /// in C#.
    /// </summary>
    protected virtual void OnDisabling() {
        Cameras.OnCameraTransitionStart -= OnDisabling;
        enabled = false;
    }
    protected virtual void OnDisable() {
        // Unsubscribes here too, so disabling the component any other way still leaves no extra
        // handler for the next OnEnable.
        Cameras.OnCameraTransitionStart -= OnDisabling;
        TitleText.enabled = Icon.enabled = GetMoreText.enabled = RemainingCountText.enabled = RemainingCount.enabled = 
            CurrentLevelText.enabled = CurrentLevelNumberText.enabled =
                CurrentLevelHitsText.enabled = CurrentLevelHitsCountText.enabled =
                    CurrentLevelSecondsText.enabled = CurrentLevelSecondsCountText.enabled = false;


        HideNextLevel();
    }

    void OnGUI() {
        // The upgrade button disappears once the upgrade is maxed. The null checks skip taps when
        // no component has subscribed to the event.
        if (!IsMaxed() && GUI.Button(upgradeButtonRect, "UPGRADE", upgradeButtonStyle) && OnUpgradeTap != null) {
            OnUpgradeTap();
        }

        // Each pack is a button showing the background texture, with a label drawing the pack size
        // over the same rectangle.
        if (GUI.Button(packs[0], PacksBackground, packsButtonStyle) && Of5Tap != null) {
            Of5Tap();
        }
        GUI.Label(packs[0], "5", packsButtonStyle);

        if (GUI.Button(packs[1], PacksBackground, packsButtonStyle) && Of10Tap != null) {
            Of10Tap();
        }
        GUI.Label(packs[1], "10", packsButtonStyle);

        if (GUI.Button(packs[2], PacksBackground, packsButtonStyle) && Of25Tap != null) {
            Of25Tap();
        }
        GUI.Label(packs[2], "25", packsButtonStyle);

        if (GUI.Button(packs[3], PacksBackground, packsButtonStyle) && Of50Tap != null) {
            Of50Tap();
        }
        GUI.Label(packs[3], "50", packsButtonStyle);

        if (GUI.Button(packs[4], PacksBackground, packsButtonStyle) && Of100Tap != null) {
            Of100Tap();
        }
        GUI.Label(packs[4], "100", packsButtonStyle);
    }
}
