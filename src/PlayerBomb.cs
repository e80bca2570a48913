/*
 * Keeps the bomb stock and level in PlayerPrefs and sets bombs off: Activate pops asteroids near
 * the player, spends one bomb and shows the moon face's reaction. Level is read from PlayerPrefs
 * on every use, while the bomb count is cached in Awake and written back on each change; both
 * kinds of change raise events for the details screen.
 */
using UnityEngine;

public class PlayerBomb : MonoBehaviour
{
	public const float DURATION_OF_EXCITED_MOONFACE = 3f;
	public const float DURATION_OF_SAD_MOONFACE = 3f;

	public const int DEFAULT_BOMB_LEVEL = 1;
	public const int DEFAULT_BOMBS_LEFT = 5;
	public const string PREFS_KEY_BOMBS_LEFT = "BombsLeft";
	public const string PREFS_KEY_BOMB_LEVEL = "BombLevel";
	private int bombsLeft;
	public GameObject InGameGUI;
	private MoonFace moonFace;
	private PlayerStatistics playerStatistics;

	// The planet's surface is 5 units from its centre, so the last level reaches all of it.
	public BombLevel[] BOMB_LEVELS = new BombLevel[]{ new BombLevel(1,2.0f),
													new BombLevel(2,2.5f),
													new BombLevel(3,3.0f),
													new BombLevel(4,3.5f),
													new BombLevel(5,4.0f),
													new BombLevel(6,5.0f),
													new BombLevel(7,6.0f),
													new BombLevel(8,7.0f),
													new BombLevel(9,8.0f),
													new BombLevel(10,10.0f)
	};

	public delegate void LevelUpDelegate(BombLevel newLevel);
	public event LevelUpDelegate OnLevelUp;

	public delegate void RemainingActivationsChangeDelegate(int remainingActivations);
	public event RemainingActivationsChangeDelegate OnRemainingActivationsChange;

	void Awake()
	{
		moonFace = InGameGUI.GetComponent<MoonFace>();
		playerStatistics = GetComponent<PlayerStatistics>();
		bombsLeft = PlayerPrefs.GetInt(PREFS_KEY_BOMBS_LEFT, DEFAULT_BOMBS_LEFT);
	}

	public BombLevel Level {
		get {
			// The stored level is one-based: a stored 3 reads BOMB_LEVELS[2], radius 3.0, and with
			// nothing stored level 1 is used.
			return BOMB_LEVELS[PlayerPrefs.GetInt(PREFS_KEY_BOMB_LEVEL, DEFAULT_BOMB_LEVEL) - 1];
		}
	}

	public bool IncrementLevel()
	{
		bool didIncrement = false;
		if (!IsMaxed())
		{
			// The new level is written before OnLevelUp fires, so Level already returns it to the
			// handlers.
			PlayerPrefs.SetInt(PREFS_KEY_BOMB_LEVEL, Level.LevelNumber + 1);
			if (OnLevelUp != null) OnLevelUp(Level);
			didIncrement = true;
		}
		return didIncrement;
	}

	public bool IsMaxed()
	{
		return Level.LevelNumber == BOMB_LEVELS.Length;
	}

	public int RemainingActivations {
		get {
			return bombsLeft;
		}
		set {
			// A negative count is ignored, so this setter never makes the stock negative;
			// otherwise the value is saved and the event fires.
			if (value < 0) return;
			bombsLeft = value;
			PlayerPrefs.SetInt(PREFS_KEY_BOMBS_LEFT, bombsLeft);
			if (OnRemainingActivationsChange != null) OnRemainingActivationsChange(bombsLeft);
		}
	}

	/// <summary>
	/// Pops every asteroid within the level's blast radius of the player.
	/// </summary>
	public void Activate()
	{
		if (bombsLeft > 0)
		{
			float radius = Level.Radius;
			foreach (GameObject asteroid in GameObject.FindGameObjectsWithTag("Asteroid"))
			{
				// The test is inclusive: at level 1 an asteroid exactly 2 units from the player is
				// popped.
				if (Vector3.Distance(asteroid.transform.position, transform.position) <= radius)
				{
					asteroid.GetComponent<Asteroid>().KillAndSpawn();
					playerStatistics.Current.AsteroidsKilledByBomb++;
				}
			}
			playerStatistics.Current.BombsUsed++;
			RemainingActivations--;
			moonFace.ShowExcited(DURATION_OF_EXCITED_MOONFACE);
		}
		else
		{
			moonFace.ShowSad(DURATION_OF_SAD_MOONFACE);
		}
	}
}
