/*
 * Runs the new-game menu screen. Awake finds the mode manager and player statistics and places the
 * high-score text and a drawn "HI-SCORE" label. It then follows the new-game mode's enable and
 * disable events to switch itself, its globe-tap handler and its text objects on and off. While
 * the mode is active, a globe tap starts a new game. Start runs after Awake; it fills in the high
 * score, keeps it current, and greets a player who has no attempts yet.
 */
using UnityEngine;

public class NewGameMeta : MonoBehaviour {
    public Font font;
    public GUIText BankedText;
    public GUIText NewGameText;
    public GameObject GameEngine;
    public GameObject Player;

    public Texture2D RestorePurchasesButton;
    public GUIText MiniHighScore;
    public GUIText MiniHighScoreLabel;


    GameModeManager gameModeManager;
    PlayerStatistics playerStatistics;


    GUIStyle miniHighScoreLabelStyle;
    GUIContent miniHighScoreLabelContent;
    Rect miniHighScoreLabelRect;

    Rect restorePurchasesButtonRect;
    bool showRestorePurchasesButton;


    float actualScreenWidth, actualScreenHeight;

    void Awake() {
        gameModeManager = GameEngine.GetComponent<GameModeManager>();
        playerStatistics = Player.GetComponent<PlayerStatistics>();
        NewGameMode newGameMode = GameEngine.GetComponent<NewGameMode>();


        actualScreenWidth = Screen.width;
        actualScreenHeight = Screen.height;


        // Sets the high-score text a scaled 20 units in from the right edge of the screen.
        MiniHighScore.pixelOffset = new Vector2 (
            actualScreenWidth - DeviceBasedSizing.ScaleX(20f),
            -DeviceBasedSizing.ScaleY(2f)
        );


        // Adding the handler on enable and removing it on disable stops globe-tap handlers from
        // piling up over repeated visits to the mode.
        newGameMode.OnModeEnable += delegate {
            newGameMode.OnGlobeTap += OnGlobeTap;
            enabled = true;
        };
        newGameMode.OnModeDisable += delegate {
            newGameMode.OnGlobeTap -= OnGlobeTap;
            enabled = false;
        };


        InitMiniHighScoreLabel();
    }

    void InitMiniHighScoreLabel() {
        miniHighScoreLabelStyle = new GUIStyle();
        miniHighScoreLabelStyle.font = font;
        miniHighScoreLabelStyle.fontSize = DeviceBasedSizing.Font(26);
        miniHighScoreLabelStyle.alignment = TextAnchor.MiddleRight;
        miniHighScoreLabelStyle.normal.textColor = Color.white;


        miniHighScoreLabelContent = new GUIContent();
        miniHighScoreLabelContent.text = "HI-SCORE";


        float x = actualScreenWidth * .6f;
        float y = actualScreenHeight - DeviceBasedSizing.ScaleY(40f);
        // Width is one font size per character: with a scaled size of 26, the eight characters of
        // "HI-SCORE" give 208 pixels.
        float width = miniHighScoreLabelStyle.fontSize * miniHighScoreLabelContent.text.Length;
        float height = miniHighScoreLabelStyle.fontSize;
        miniHighScoreLabelRect = new Rect(x, y, width, height);
    }

    void InitRestorePurchasesLabel() {
        // Puts the button at the top right, with its right edge a scaled 20 units in from the
        // screen edge.
        restorePurchasesButtonRect = GeneralMeta.ButtonRect (
            Screen.width - (DeviceBasedSizing.ScaleX(20f) + GeneralMeta.ButtonWidth),
            DeviceBasedSizing.ScaleY(2f)
        );
    }

    void OnGlobeTap() {
        showRestorePurchasesButton = false;
        gameModeManager.NewGame();
    }
    void Start() {
        // The "00000000" format pads to eight digits, so a score of 1234 reads "00001234".
        MiniHighScore.text = playerStatistics.Total.HighScore.ToString("00000000");
        playerStatistics.OnHighScore += delegate(int score) {
            MiniHighScore.text = score.ToString("00000000");
        };


        InitRestorePurchasesLabel();


        // A player with no recorded attempts sees a welcome that points to the tutorial; the
        // dialog's answer is ignored.
        if (playerStatistics.Total.Attempts == 0) {
            DialogManager.Instance.ShowSubmitDialog (
                "Welcome!",
                "You might want to check out the Tutorial before jumping into a New Game!",
                delegate(bool yes) {}
            );
        }
    }
    void OnEnable() {
        // The banked text shows only while the restore-purchases button is hidden.
        BankedText.enabled = !showRestorePurchasesButton;

        NewGameText.enabled = true;
        MiniHighScore.enabled = true;
        MiniHighScoreLabel.enabled = false;
    }
    void OnDisable() {
        NewGameText.enabled = false;
        MiniHighScore.enabled = false;
        MiniHighScoreLabel.enabled = false;
    }

    void OnGUI() {
        GUI.Label(miniHighScoreLabelRect, miniHighScoreLabelContent, miniHighScoreLabelStyle);


        // The button is drawn only while the flag is set. A tap asks the purchase library to
        // restore earlier transactions.
        if (showRestorePurchasesButton && GUI.Button(restorePurchasesButtonRect, RestorePurchasesButton, GeneralMeta.ButtonStyle)) {
                OnePF.OpenIAB.restoreTransactions();
        }
    }
}
