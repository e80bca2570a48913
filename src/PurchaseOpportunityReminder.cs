/*
 * Asks Prompts to show an upgrade-purchase reminder when a game ends on every tenth total attempt.
 * Winning trophies or closing the reminder suppresses it until the next new game clears the flag.
 */
using UnityEngine;

public class PurchaseOpportunityReminder : MonoBehaviour, IPrompt
{
	public Prompts Prompts;
	public GameObject GameEngine;
	public GameObject Player;
	private bool suppress;
	private PlayerStatistics PlayerStatistics;
	private const int FREQUENCY_OF_REMINDER = 10;

	void Awake()
	{
		PlayerStatistics = Player.GetComponent<PlayerStatistics>();
		GameEngine.GetComponent<NewGameMode>().OnModeEnable += OnNewGame;
		GameEngine.GetComponent<GameOverMode>().OnModeEnable += OnGameOver;
		Player.GetComponent<PlayerTrophies>().OnTrophiesWon += OnTrophiesWon;
	}

	public void Show()
	{
		DialogManager.Instance.ShowSubmitDialog("Need help?", "Don't forget you can purchase upgrades from the power up menus!", result => { suppress = true; });
	}

	private void OnTrophiesWon(System.Collections.Generic.IEnumerable<Trophy> trophies)
	{
		suppress = true;
	}

	private void OnNewGame()
	{
		if (suppress)
		{
			suppress = false;
		}
	}

	private void OnGameOver()
	{
		// With 10, totals of 10, 20 and 30 qualify, and a total of 0 also passes the modulo test.
		if (PlayerStatistics.Total.Attempts % FREQUENCY_OF_REMINDER == 0 && !suppress)
		{
			Prompts.RequestShow(this);
		}
	}
}
