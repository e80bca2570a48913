/*
 * Shows the game-over score screen. Awake lays out the score texts from the screen size and hooks
 * them to game events, so scores reach the texts even while the screen is hidden. Its own enabled
 * flag follows game-over mode: enabling shows the texts, and disabling hides them. Entering
 * game-over mode also routes globe taps to a new game, and leaving it removes that route. Start
 * seeds the high-score text from the stored total.
 */
using UnityEngine;

public class GameOverMeta : MonoBehaviour
{
	public GUIText BankedText;
	public GameObject GameEngine;
	public GameObject Player;
	public GUIText TotalScore;
	public GUIText HighScore;
	public GUIText ScoreLabel;
	public GUIText HighScoreLabel;
	public GUIText NewHighScoreLabel;
	public GUIText RetryText;
	private GameModeManager gameModeManager;
	private PlayerStatistics playerStatistics;
	private float actualScreenWidth;
	private float actualScreenHeight;
	
	void Awake()
	{
		this.gameModeManager = GameEngine.GetComponent<GameModeManager>();
		this.playerStatistics = Player.GetComponent<PlayerStatistics>();
		this.actualScreenWidth = Screen.width;
		this.actualScreenHeight = Screen.height;
		
		// Worked example on an 800x480 screen: centerx is 400, the top-half centre is 120 and the
		// bottom-half centre is 360, so TotalScore sits at x 400 and just under y 360.
		float centerx = actualScreenWidth/2;
		float centery_top_half = actualScreenHeight * 0.25f;
		float centery_bottom_half = actualScreenHeight * 0.75f;
		
		TotalScore.pixelOffset = new Vector2(centerx, centery_bottom_half - DeviceBasedSizing.ScaleY(5));
		ScoreLabel.pixelOffset = new Vector2 (0, actualScreenHeight * 0.4f);
		HighScoreLabel.pixelOffset = new Vector2(0, -(actualScreenHeight * 0.4f));
		HighScore.pixelOffset = new Vector2(centerx, centery_top_half - DeviceBasedSizing.ScaleY(15));
		NewHighScoreLabel.pixelOffset = new Vector2(actualScreenWidth * 0.475f, actualScreenHeight * 0.4f);
		
		GameOverMode gameOverMode = GameEngine.GetComponent<GameOverMode>();
		
		InGameMode inGameMode = GameEngine.GetComponent<InGameMode>();
		// When play ends, the final total is copied from the banked text before the game-over
		// screen appears.
		inGameMode.OnModeDisable += () => 
		{
			TotalScore.text = BankedText.text;
		};
		
		// The new-high-score label is switched on only here; OnEnable never shows it, so it
		// appears only after a high score event.
		playerStatistics.OnHighScore += (score) =>
		{ 
			NewHighScoreLabel.enabled = true;
			HighScore.text = score + "";
		};
		playerStatistics.OnScore += (score) =>
		{
			TotalScore.text = score + "";	
		};

		// Each subscription is paired with its removal on disable, so globe taps start a new game
		// only while game-over mode is active.
		gameOverMode.OnModeEnable += () => 
		{ 
			gameOverMode.OnGlobeTap += gameModeManager.NewGame;
			this.enabled = true;
		};
		
		gameOverMode.OnModeDisable += () => 
		{ 
			gameOverMode.OnGlobeTap -= gameModeManager.NewGame;
			this.enabled = false;
		};
	}
	
	void Start()
	{
		HighScore.text = this.playerStatistics.Total.HighScore + "";
	}
	
	/// <summary>
	/// NewHighScoreLabel is left out on purpose; OnDisable still hides it so it does not carry over
	/// into the next game-over.
	/// </summary>
	void OnEnable ()
	{
		TotalScore.enabled = true;
		HighScore.enabled = true;
		ScoreLabel.enabled = true;
		HighScoreLabel.enabled = true;
		RetryText.enabled = true;
	}
	
	void OnDisable ()
	{
		TotalScore.enabled = false;
		HighScore.enabled = false;
		ScoreLabel.enabled = false;
		HighScoreLabel.enabled = false;
		NewHighScoreLabel.enabled = false;
		RetryText.enabled = false;
	}
}
