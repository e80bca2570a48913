using UnityEngine;

/// <summary>
/// The run under way (Current), the last run and the career totals, kept in PlayerPrefs.
/// </summary>
public class PlayerStatistics : MonoBehaviour
{
	private const string TOTAL = "Total";
	private const string LAST = "Last";

	public GameObject GameEngine;

	public AttemptStatistics Current { get; private set; }
	public TotalStatistics Total { get; private set; }
	public AttemptStatistics Last { get; private set; }

	public delegate void ScoreDelegate(int score);
	public event ScoreDelegate OnHighScore;
	public event ScoreDelegate OnScore;

	private float startTime;
	private int highScoreBeforeRun;
	private int bonusesAtRunEnd;
	private bool gameOverPending;

	void Awake()
	{
		Current = new AttemptStatistics();
		Total = TotalStatistics.Load(TOTAL);
		Last = AttemptStatistics.Load(LAST);

		GameMode inGameMode = GameEngine.GetComponent("InGameMode") as GameMode;
		inGameMode.OnModeEnable += StartRun;
		inGameMode.OnModeDisable += EndRun;
		// The tutorial plays on a scratch run, so the last run is left as it was.
		(GameEngine.GetComponent("TutorialMode") as GameMode).OnModeEnable += StartRun;
		GameEngine.GetComponent<GameOverMode>().OnModeEnable += GameOver;
	}

	void StartRun()
	{
		Current = new AttemptStatistics();
		Current.AttemptId = Total.Attempts + 1;
		startTime = Time.time;
	}

	void EndRun()
	{
		Current.Duration = (Time.time - startTime) * 1000f;
		Total.Attempts++;
		Total.Durations.Add(Current.Duration);
		highScoreBeforeRun = Total.HighScore;
		bonusesAtRunEnd = Current.Bonuses;
		Total.Add(Current);
		Last = Current;
		gameOverPending = true;
		Store();
	}

	/// <summary>
	/// Trophies are checked as the game-over screen opens; their bonus points count toward the
	/// run's score and the high score. Done once a run, as the screen may open again.
	/// </summary>
	void GameOver()
	{
		if (!gameOverPending)
		{
			return;
		}
		gameOverPending = false;
		Total.Bonuses += Current.Bonuses - bonusesAtRunEnd;

		int score = Current.Score;
		if (OnScore != null) OnScore(score);
		if (score > highScoreBeforeRun)
		{
			Current.HighScoreRun = true;
			Total.HighScore = score;
			if (OnHighScore != null) OnHighScore(score);
		}
		Store();
	}

	void Store()
	{
		TotalStatistics.Store(TOTAL, Total);
		AttemptStatistics.Store(LAST, Last);
	}
}
