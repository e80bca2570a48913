/*
 * Draws the persistent corner buttons and owns the sound setting. A mute toggle is always shown.
 * Beside it goes an exit button while play, the tutorial, a power-up details screen or trophies is
 * active. Otherwise a no-ads purchase button appears there until one has been bought. It also
 * remembers whether the main menu or game-over mode was left last, so exiting a details screen
 * returns there. Its button style and size are static so other code can share them.
 */
using UnityEngine;

public class GeneralMeta : MonoBehaviour
{
	private const string VOLUME_PREFS_KEY = "Volume";
	
	public GameObject GameEngine;
	private GameModeManager gameModeManager;
	/// <summary>
	/// Set when main menu or game-over mode disables; it records which screen to return to when a
	/// details screen is exited.
	/// </summary>
	private Cameras.CameraTransitionEndDelegate backToMenuCallbackBinding;

	public Font Font;
	public Texture2D ButtonBackground;
	public Texture2D MuteButton;
	public Texture2D UnmuteButton;
	public Texture2D ExitButton;
	public Texture2D NoAdsButton;

	private Texture2D currentMuteButtonTexture;
	private Rect muteButtonRect;
	private Rect exitButtonRect;
	private GameMode inGameMode;
	private GameMode tutorialMode;
	private GameMode shieldPowerUpDetailsMode;
	private GameMode bombPowerUpDetailsMode;
	private GameMode trophiesMode;
	
	/// <summary>
	/// Static and assigned in Awake, so it stays null until some GeneralMeta instance has woken.
	/// </summary>
	public static GUIStyle ButtonStyle { get; private set; }
	public static float ButtonWidth { get; private set; }
	public static float ButtonHeight { get; private set; }
	public Rect MuteButtonRect;
	public Rect ExitButtonRect;
	
	/// <summary>
	/// Reads the static button size, so any rectangle built before Awake sets ButtonWidth and
	/// ButtonHeight has zero size.
	/// </summary>
	public static Rect ButtonRect(float x, float y)
	{
		return new Rect(x, y, ButtonWidth, ButtonHeight);
	}
	
	void Awake ()
	{
		// Restores the saved volume. It defaults to full volume when nothing is stored.
		AudioListener.volume = PlayerPrefs.GetFloat(VOLUME_PREFS_KEY, 1f);
		
		this.gameModeManager = GameEngine.GetComponent<GameModeManager>();
		MainMenuMode mainMenuMode = GameEngine.GetComponent<MainMenuMode>();
		mainMenuMode.OnModeEnable += () => 
		{
			this.enabled = true;
		};
		mainMenuMode.OnModeDisable += () => 
		{
			this.backToMenuCallbackBinding = this.gameModeManager.MainMenu;
		};
		
		GameOverMode gameOverMode = GameEngine.GetComponent<GameOverMode>();
		gameOverMode.OnModeDisable += () => 
		{
			this.backToMenuCallbackBinding = this.gameModeManager.GameOver;
		};
		
		this.inGameMode = GameEngine.GetComponent("InGameMode") as GameMode;
		this.tutorialMode = GameEngine.GetComponent("TutorialMode") as GameMode;
		
		this.shieldPowerUpDetailsMode = GameEngine.GetComponent("ShieldPowerUpDetailsMode") as GameMode;
		this.bombPowerUpDetailsMode = GameEngine.GetComponent("BombPowerUpDetailsMode") as GameMode;
		this.trophiesMode = GameEngine.GetComponent("TrophiesMode") as GameMode;
		
		UpdateMuteButton();
		
		// The size must be set before the two ButtonRect calls below. The exit button starts one
		// button width plus the same margin in, directly right of the mute button.
		ButtonWidth = DeviceBasedSizing.ScaleX(130);
		ButtonHeight = DeviceBasedSizing.ScaleY(108);
		MuteButtonRect = ButtonRect(DeviceBasedSizing.ScaleX(10), DeviceBasedSizing.ScaleY(2));
		ExitButtonRect = ButtonRect(ButtonWidth + DeviceBasedSizing.ScaleX(10), DeviceBasedSizing.ScaleY(2));
		
		ButtonStyle = new GUIStyle();
		ButtonStyle.font = this.Font;
		ButtonStyle.fontSize = DeviceBasedSizing.Font(25);
		ButtonStyle.alignment = TextAnchor.MiddleCenter;
		ButtonStyle.stretchWidth = true;
		ButtonStyle.imagePosition = ImagePosition.ImageLeft;
		ButtonStyle.normal.textColor = Color.white;
		ButtonStyle.normal.background = ButtonBackground;
	}
	
	private void UpdateMuteButton()
	{
		// The mute icon is shown while sound is audible and the unmute icon while the volume is 0.
		currentMuteButtonTexture = AudioListener.volume > 0 ? this.MuteButton : this.UnmuteButton;
	}
	
	private bool HasExitButton()
	{
		return HasInGameExitButton() || HasNonInGameExitButton();
	}
	
	private bool HasInGameExitButton()
	{
		return this.inGameMode.enabled || this.tutorialMode.enabled;
	}
	
	private bool HasNonInGameExitButton()
	{
		return 	this.shieldPowerUpDetailsMode.enabled ||
				this.bombPowerUpDetailsMode.enabled ||
				this.trophiesMode.enabled;
	}
	
	private void ExitButtonHandler()
	{
		// Play and the tutorial are checked first; they go straight to the main menu. Details
		// screens return through the recorded callback.
		if(HasInGameExitButton())
		{
			gameModeManager.BackToMainMenuFromInGame();
		} 	 
		else if (HasNonInGameExitButton())
		{
			gameModeManager.BackToBirdsEyeViewModeFromPowerUpDetails(this.backToMenuCallbackBinding);
		}
	}
	
	private void MuteButtonHandler()
	{
		// Toggles between exactly 0 and 1, so a saved value between those becomes 0 on the first
		// press.
		AudioListener.volume = AudioListener.volume > 0 ? 0 : 1;
		UpdateMuteButton();	
		PlayerPrefs.SetFloat(VOLUME_PREFS_KEY, AudioListener.volume);
		// The value is always set in PlayerPrefs, but it is written to disk only when play is not
		// running.
		if (!this.inGameMode.enabled)
		{
			PlayerPrefs.Save();
		}
	}
	
	void OnGUI()
	{
		if(GUI.Button(MuteButtonRect, currentMuteButtonTexture, ButtonStyle))
		{
			MuteButtonHandler();
		}
				
		if(HasExitButton())
		{
			if(GUI.Button(ExitButtonRect, ExitButton, ButtonStyle))
			{
				ExitButtonHandler();
			}
		}
		else if (NoAds.Item.PurchaseCount == 0)
		{
			if(GUI.Button(ExitButtonRect, NoAdsButton, ButtonStyle))
				NoAds.Item.Buy();
		}
	}
}
