using UnityEngine;

/// <summary>
/// Banks the player's haul at the goal, then moves the goal; past a number of goals each one is
/// timed, and the run ends when time runs out.
/// </summary>
public class GoalCollision : MonoBehaviour
{
	public GameObject GameEngine;

	private PlayerScore playerScore;
	private PlayerStatistics playerStatistics;
	private PlanetaryGravity planetaryGravity;
	private GoalCountdownTimer countdownTimer;

	void Awake()
	{
		GameObject player = GameObject.Find("Player");
		playerScore = player.GetComponent<PlayerScore>();
		playerStatistics = player.GetComponent<PlayerStatistics>();
		planetaryGravity = GetComponent<PlanetaryGravity>();
		countdownTimer = GetComponent<GoalCountdownTimer>();
		countdownTimer.OnExpired += GameEngine.GetComponent<GameModeManager>().GameOver;
	}

	void OnTriggerEnter(Collider collider)
	{
		// An empty haul banks nothing, so it scores no goal.
		int amount = (int) playerScore.Score.Value;
		if (enabled && amount > 0 && collider.CompareTag("PlayerBody"))
		{
			playerScore.Score.Bank(amount);
			playerStatistics.Current.Goals.Add(amount);
			planetaryGravity.MoveToRandomPoint();
			if (countdownTimer.GetTimeLimit() < float.MaxValue)
			{
				countdownTimer.enabled = true;
			}
		}
	}
}
