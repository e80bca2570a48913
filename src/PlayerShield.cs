/*
 * Manages the player's shield power-up: a level stored in PlayerPrefs picks a SHIELD_LEVELS row
 * whose strength is pushed into the Shield component, and a saved count of remaining activations
 * gates Activate. A successful activation starts the countdown for timed levels, spends one
 * activation and shows an excited moon face, while a failure shows a sad one. Timer expiry and
 * game-mode disable both deactivate the shield. OnLevelUp and OnRemainingActivationsChange
 * announce changes.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour
{
	public Shield Shield { get; private set; }

	public const int DEBUG_LEVEL = 2;
	public const int DEBUG_REMAINING_ACTIVATIONS = 5;

	public const float DURATION_OF_EXCITED_MOONFACE = 3f;
	public const float DURATION_OF_SAD_MOONFACE = 3f;

	public const int DEFAULT_SHIELD_LEVEL = 1;
	public const int DEFAULT_SHIELDS_LEFT = 5;
	public const string PREFS_KEY_SHIELDS_LEFT = "ShieldsLeft";
	public const string PREFS_KEY_SHIELD_LEVEL = "ShieldLevel";
	public GameObject GameEngine;
	private int shieldsLeft;
	public GameObject InGameGUI;
	private MoonFace moonFace;
	public GameObject ShieldCountdownTimer;
	private ShieldCountdownTimer countdownTimer;
	
	/// <summary>
	/// Indexed by level number minus one; each entry is (level, strength, duration in seconds), and
	/// IsMaxed treats the table length as the top level, so level numbers must stay sequential from
	/// 1.
	/// </summary>
	public ShieldLevel[] SHIELD_LEVELS = new ShieldLevel[]{ new ShieldLevel(1,1,10.0f),
															new ShieldLevel(2,1,20.0f),
															new ShieldLevel(3,2,10.0f),
															new ShieldLevel(4,2,20.0f),
															new ShieldLevel(5,3,10.0f),
															new ShieldLevel(6,3,20.0f),
															new ShieldLevel(7,3,ShieldLevel.NO_TIME_LIMIT),
															new ShieldLevel(8,4,10.0f),
															new ShieldLevel(9,4,20.0f),
															new ShieldLevel(10,4,ShieldLevel.NO_TIME_LIMIT)
	};

	public delegate void LevelUpDelegate(ShieldLevel newLevel);
	public event LevelUpDelegate OnLevelUp;

	public delegate void RemainingActivationsChangeDelegate(int remainingActivations);
	public event RemainingActivationsChangeDelegate OnRemainingActivationsChange;

	void Awake()
	{
		moonFace = InGameGUI.GetComponent<MoonFace>();
		countdownTimer = ShieldCountdownTimer.GetComponent<ShieldCountdownTimer>();

		shieldsLeft = PlayerPrefs.GetInt(PREFS_KEY_SHIELDS_LEFT, DEFAULT_SHIELDS_LEFT);

		Shield = GameObject.Find("Shield").GetComponent<Shield>();

		InitialiseShield();
		
		var gameMode = GameEngine.GetComponent("InGameMode") as GameMode;
		if (AppSettings.TestMode)
		{
			gameMode.OnModeEnable += delegate {
				RemainingActivations = DEBUG_REMAINING_ACTIVATIONS;
			};
		}
		
		gameMode.OnModeDisable += delegate {
			Shield.Deactivate();
			countdownTimer.enabled = false;
		};
	}

	void Start()
	{
		countdownTimer.OnExpired += delegate {
			Shield.Deactivate();
			moonFace.ShowSad(PlayerShield.DURATION_OF_SAD_MOONFACE);
		};
	}

	void InitialiseShield()
	{
		Shield.Strength = Level.Strength;
	}

	public ShieldLevel Level {
		get {
			// Test mode always uses DEBUG_LEVEL; otherwise the stored level, default 1, maps to
			// index level - 1, e.g. stored 3 gives strength 2 for 10 seconds.
			int level = AppSettings.TestMode ? DEBUG_LEVEL : PlayerPrefs.GetInt(PREFS_KEY_SHIELD_LEVEL, DEFAULT_SHIELD_LEVEL);
		    return SHIELD_LEVELS[level - 1];
		}
	}
	
	public bool IncrementLevel()
	{
	    bool didIncrement = false;
	    if (!IsMaxed())
	    {
	        // Writes the next number and then re-reads Level, so the new strength and the
	        // OnLevelUp argument both come from the new row.
	        PlayerPrefs.SetInt(PREFS_KEY_SHIELD_LEVEL, Level.LevelNumber + 1);
            InitialiseShield();
	        if (OnLevelUp != null) OnLevelUp(Level);
            didIncrement = true;
	    }
        return didIncrement;
	}
	
	public bool IsMaxed()
	{
		return Level.LevelNumber == SHIELD_LEVELS.Length;
	}

	void SetLevel(int level)
	{
		if (level >= 1 && level <= SHIELD_LEVELS.Length)
		{
			PlayerPrefs.SetInt(PREFS_KEY_SHIELD_LEVEL, level);
			InitialiseShield();
		}
	}

	public int RemainingActivations {
		get {
			return shieldsLeft;
		}
		set {
		    // Negative results are ignored, so decrementing by more than the count leaves it
		    // unchanged; every accepted value is saved and announced.
		    if (value < 0) return;
            shieldsLeft = value;
            PlayerPrefs.SetInt(PREFS_KEY_SHIELDS_LEFT, shieldsLeft);
		    if (OnRemainingActivationsChange != null) OnRemainingActivationsChange(shieldsLeft);
		}
	}
	
	public void IncrementRemainingActivations(int increment)
	{
		RemainingActivations += increment;
	}

	public void DecrementRemainingActivations(int decrement)
	{
		RemainingActivations -= decrement;
	}

	public void Activate()
	{
		bool activationSucceeded = false;
		// With no activations left Shield is not asked at all; Shield.Activate can also refuse,
		// and both cases show the sad face.
		if (shieldsLeft > 0)
		{
			activationSucceeded = Shield.Activate();
		}
		
        if (activationSucceeded)
        {
            float expiryTime = Level.Duration;
            // Levels with NO_TIME_LIMIT leave the timer off, so the shield lasts until its
            // collisions are used up or the game mode is disabled.
            if (expiryTime != ShieldLevel.NO_TIME_LIMIT)
            {
                countdownTimer.ExpiryTime = Time.time + expiryTime;
                countdownTimer.enabled = true;
            }
            DecrementRemainingActivations(1);
            moonFace.ShowExcited(PlayerShield.DURATION_OF_EXCITED_MOONFACE);
        }
        else
        {
            moonFace.ShowSad(PlayerShield.DURATION_OF_SAD_MOONFACE);
        }
	}
}
