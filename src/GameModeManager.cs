/*
 * Switches the game between modes one at a time. Awake finds each mode component on this object by
 * type name, and every public transition goes through LoadMode, which disables the current mode
 * before enabling the next one. Start always opens the splash screen. Some transitions first run a
 * camera transition and load the next mode from its end callback.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {
	protected Cameras Cameras;

	public GameMode SplashScreenMode { get; private set; }
	public GameMode MainMenuMode { get; private set; }
	public GameMode InGameMode { get; private set; }
	public GameMode GameOverMode { get; private set; }
	public GameMode ShieldPowerUpDetailsMode { get; private set; }
	public GameMode BombPowerUpDetailsMode { get; private set; }
	public GameMode TrophiesMode { get; private set; }
	public GameMode TutorialMode { get; private set; }

	private GameMode currentMode;

	void Awake() {
		SplashScreenMode = gameObject.GetComponent("SplashScreenMode") as GameMode;
		// The main menu property is filled from the component named NewGameMode.
		MainMenuMode = gameObject.GetComponent("NewGameMode") as GameMode;
		InGameMode = gameObject.GetComponent("InGameMode") as GameMode;
		GameOverMode = gameObject.GetComponent("GameOverMode") as GameMode;
		ShieldPowerUpDetailsMode = gameObject.GetComponent("ShieldPowerUpDetailsMode") as GameMode;
		BombPowerUpDetailsMode = gameObject.GetComponent("BombPowerUpDetailsMode") as GameMode;
		TrophiesMode = gameObject.GetComponent("TrophiesMode") as GameMode;
		TutorialMode = gameObject.GetComponent("TutorialMode") as GameMode;
		Cameras = gameObject.GetComponent<Cameras>();
	}

	void LoadMode(GameMode gameMode) {
		// On the first load there is no current mode, so only the new one is enabled; this order
		// means the old mode's OnDisable runs before the new mode's OnEnable.
		if (currentMode) {
			currentMode.enabled = false;
		}
		currentMode = gameMode;
		currentMode.enabled = true;
	}

	void Start() {
		SplashScreen();
	}

	public void NewGame() {
		LoadMode(InGameMode);
	}

	public void BackToMainMenuFromInGame() {
		Cameras.Activate("GameOverCamera", MainMenu);
	}

	public void BackToBirdsEyeViewModeFromPowerUpDetails(Cameras.CameraTransitionEndDelegate GameModeToLoad) {
		Cameras.Activate("BackToMainMenuFromPowerUpDetails", GameModeToLoad);
	}

	public void SplashScreen() {
		LoadMode(SplashScreenMode);
	}

	public void MainMenu() {
		LoadMode(MainMenuMode);
	}

	public void GameOver() {
		LoadMode(GameOverMode);
	}

	public void Tutorial() {
		LoadMode(TutorialMode);
	}

	public void ShieldPowerUpDetails() {
		LoadMode(ShieldPowerUpDetailsMode);
	}

	public void BombPowerUpDetails() {
		LoadMode(BombPowerUpDetailsMode);
	}

	public void Trophies() {
		LoadMode(TrophiesMode);
	}
}
