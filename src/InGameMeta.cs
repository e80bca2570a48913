/*
 * Ties the in-game overlay to in-game mode. When that mode is enabled or disabled, this component
 * follows, and that shows or hides the banked and not-yet-banked score texts. The same switch
 * turns the player's power-up component and the moon face component on or off. Awake also restores
 * the saved volume, defaulting to full.
 */
using UnityEngine;

public class InGameMeta : MonoBehaviour
{
	private const string VOLUME_PREFS_KEY = "Volume";
	
	public GameObject GameEngine;
	public GameModeManager GameModeManager;
	public GameObject Player;
	public GUIText BankedText;
	public GUIText NotYetBankedText;
	private GameMode inGameMode;
	private GameMode tutorialMode;
	private PlayerPowerUps playerPowerUps;
	private MoonFace moonFace;

	void Awake()
	{
		AudioListener.volume = PlayerPrefs.GetFloat(VOLUME_PREFS_KEY, 1f);
		
		this.GameModeManager = GameEngine.GetComponent<GameModeManager>();
		this.playerPowerUps = Player.GetComponent<PlayerPowerUps>();
		this.moonFace = GetComponent<MoonFace>();
		
		this.inGameMode = GameEngine.GetComponent("InGameMode") as GameMode;
		this.tutorialMode = GameEngine.GetComponent("TutorialMode") as GameMode;
		
		// We need to be enabled/disabled dependent upon our dependent mode so that 
		// we are not enabled while the player is viewing our dependent.
		inGameMode.OnModeEnable += () => this.enabled = true;
		inGameMode.OnModeDisable += () => this.enabled = false;
	}
	
	void OnEnable ()
	{

		this.BankedText.enabled = true;
		this.NotYetBankedText.enabled = true;
		this.playerPowerUps.enabled = true;
		this.moonFace.enabled = true;
	}
	
	void OnDisable ()
	{
		this.BankedText.enabled = false;
		this.NotYetBankedText.enabled = false;
		this.playerPowerUps.enabled = false;
		this.moonFace.enabled = false;
	}
}
