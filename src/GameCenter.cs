/*
 * Links the game to the platform leaderboard. A leaderboard tap in the game-over mode
 * authenticates the local user if needed and then opens the leaderboard UI. A successful
 * authentication reports the stored high score and subscribes to report later high scores. A
 * failed one shows a connection dialog.
 */
using UnityEngine;

public class GameCenter : MonoBehaviour {
	public GameObject Player;
	public GameObject GameEngine;

	public bool Authenticated { get; private set; }

	public PlayerStatistics PlayerStatistics;
	bool attachedHighScoreCallback = false;

	private const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

	void Awake() {
		PlayerStatistics = Player.GetComponent<PlayerStatistics>();
	}

	void Start() {
		GameEngine.GetComponent<GameOverMode>().OnShowLeaderboardTap += ShowLeaderboard;
	}

	void ProcessAuthentication(bool success) {
		Authenticated = success;
		if (success) {
			ReportScore(PlayerStatistics.Total.HighScore);
			// The flag keeps repeated authentications from subscribing ReportScore more than once,
			// which would report each new high score several times.
			if (!attachedHighScoreCallback) {
				PlayerStatistics.OnHighScore += ReportScore;
				attachedHighScoreCallback = true;
			}
		}
		else {
			DialogManager.Instance.ShowSubmitDialog("Could Not Show Leaderboard", "Please ensure you are connected to the internet, and have Google Play Game Services enabled", delegate(bool b) {});
		}
	}

	void ReportScore(int score) {
		Social.ReportScore(score, LEADERBOARD_ID, delegate(bool success) {
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}

	private void ShowLeaderboard() {
		if (!Authenticated) {
			Social.localUser.Authenticate(ShowLeaderboardAuthenticationCallback);
		}
		else {
			ShowLeaderboardAfterAuthenticated();
		}
	}

	void ShowLeaderboardAuthenticationCallback (bool success) {
		ProcessAuthentication(success);
		if (Authenticated) {
			ShowLeaderboardAfterAuthenticated();
		}
	}
	
	void ShowLeaderboardAfterAuthenticated() {
		Social.Active.ShowLeaderboardUI();
	}
}
