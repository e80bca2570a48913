using UnityEngine;

/// <summary>
/// Answers the menus' Facebook button: logs in, remembers it and posts the high score.
/// </summary>
public class FacebookIntegration : MonoBehaviour
{
	private const string PREFS_KEY_FACEBOOK_LOGIN = "FacebookLogin";

	public GameObject GameEngine;
	public GameObject Player;

	private MainMenuMode[] menus;
	private PlayerStatistics playerStatistics;

	void Awake()
	{
		menus = new MainMenuMode[] { GameEngine.GetComponent<NewGameMode>(), GameEngine.GetComponent<GameOverMode>() };
		playerStatistics = Player.GetComponent<PlayerStatistics>();
		foreach (MainMenuMode menu in menus)
		{
			menu.OnFacebookIntegrationTap += OnFacebookIntegrationTap;
		}
	}

	void OnFacebookIntegrationTap()
	{
		// The menus show the button only while this is enabled.
		if (!enabled)
		{
			return;
		}
		if (FB.IsLoggedIn)
		{
			OnLogin(true);
		}
		else
		{
			FB.Login("publish_actions", OnLogin);
		}
	}

	void OnLogin(bool loggedIn)
	{
		if (loggedIn)
		{
			PlayerPrefs.SetInt(PREFS_KEY_FACEBOOK_LOGIN, 1);
			PlayerPrefs.Save();
			foreach (MainMenuMode menu in menus)
			{
				menu.RefreshFacebookLoggedInFlag(true);
			}
			FB.Feed("I scored " + playerStatistics.Total.HighScore + " points!");
		}
	}
}
