/*
 * Runs a countdown that restarts whenever the component is enabled or a collider tagged PlayerBody
 * enters its trigger, and the time allowed shrinks as the player's goal count rises. Update raises
 * OnExpired on every frame once Time.time reaches ExpiryTime, and OnGUI shows the rounded seconds
 * left. When the in-game mode is disabled, the timer disables itself, clears its text and pushes
 * the expiry back to float.MaxValue.
 */
using UnityEngine;

/// <summary>
/// This script handles the setup, resets, and content delivery,
/// for an interactive countdown timer.
/// </summary>
public class GoalCountdownTimer : MonoBehaviour {
	public GameObject GameEngine;
    public GameModeManager GameModeManager;
	public GUIText CountdownTimerText;

	private PlayerStatistics playerStatistics;

	public delegate void ExpiredDelegate();
	public event ExpiredDelegate OnExpired;

	public float ExpiryTime { get; private set; }
    public float TimeLeft { get { return ExpiryTime - Time.time; } }
	
	void Awake () {
		ExpiryTime = float.MaxValue;
		playerStatistics = GameObject.Find("Player").GetComponent<PlayerStatistics>();

		float xPos = Screen.width;
		float yPos = Screen.height;
		CountdownTimerText.pixelOffset = new Vector2(xPos / 2, yPos * 0.85f);

        GameModeManager = GameEngine.GetComponent<GameModeManager>();
        GameMode inGameMode = GameEngine.GetComponent("InGameMode") as GameMode;
        inGameMode.OnModeDisable += () => 
        { 
            this.enabled = false;
            ExpiryTime = float.MaxValue;
            CountdownTimerText.text = "";
        };
	}

	void OnEnable()
	{
        SetTimeLimit();
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("PlayerBody"))
		{
			SetTimeLimit();
		}
	}

	private void SetTimeLimit()
	{
		ExpiryTime = Time.time + GetTimeLimit();
	}
	
	void Update () 
	{
		if (enabled && Time.time >= ExpiryTime)
		{
            OnExpired();
		}
	}
	
	void OnGUI () 
	{
		if (enabled)
		{
			CountdownTimerText.text = Mathf.Round(TimeLeft) + "";
		}
	}

	public float GetTimeLimit()
	{
		return GetTimeLimit(playerStatistics.Current.Goals.Count);
	}

	public float GetTimeLimit(int goalNumber)
	{
		float timeLimit;
		// Below 12 goals the limit is float.MaxValue, so Time.time plus it stays at float.MaxValue
		// and the timer never expires; 20 goals, for example, gives 15 seconds.
		if (goalNumber < 12)
		{
			timeLimit = float.MaxValue;
		}
		else if (goalNumber < 18)
		{
			timeLimit = 20f;
		}
		else if (goalNumber < 25)
		{
			timeLimit = 15f;
		}
		else if (goalNumber < 32)
		{
			timeLimit = 10f;
		}
		else
		{
			timeLimit = 5f;
		}

		return timeLimit;
	}
}
