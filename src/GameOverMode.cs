/*
 * Game-over screen mode, built on the main menu mode. It keeps every base button and adds a
 * leaderboard prompt in the lower-right corner, which raises an event when tapped. It also
 * switches a damage siren component on and off along with the mode. When the mode is entered
 * outside bird's-eye view, it checks for newly won trophies and moves to the game-over camera
 * first.
 */
using UnityEngine;

public class GameOverMode : MainMenuMode
{
	public delegate void ShowLeaderboardTapDelegate ();
	public event ShowLeaderboardTapDelegate OnShowLeaderboardTap;
	
	public GameObject Siren;

	private GUIStyle showLeaderboardButtonStyle;
	private GUIContent showLeaderboardButtonContent;
	private Rect showLeaderboardLabelRect;
	private Rect showLeaderboardButtonHitArea;

	private MonoBehaviour DamageSiren;
		
	/// <summary>
	/// base.Awake must run first because it sets the screen size and font that
	/// InitShowLeaderboardButton reads.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		InitShowLeaderboardButton();
		DamageSiren = Siren.GetComponent("DamageSiren") as MonoBehaviour;
	}
	
	protected override void OnEnable()
	{
		TryEnable(DamageSiren);
		// Outside bird's-eye view, base.OnEnable is handed to Cameras.Activate as a callback
		// instead of being called directly.
		if(!this.Cameras.IsInBirdsEyeViewMode)
		{
			PlayerTrophies.CheckForNewlyWonTrophies();
			Cameras.Activate ("GameOverCamera", base.OnEnable);
		}
		else
		{
			base.OnEnable();
		}
	}
	
	protected override void OnDisable()
	{
		TryDisable(DamageSiren);
		base.OnDisable();
	}
	
	private void InitShowLeaderboardButton()
	{
		showLeaderboardButtonStyle = new GUIStyle();
		showLeaderboardButtonStyle.font = font;
		showLeaderboardButtonStyle.fontSize = DeviceBasedSizing.Font(26);
		showLeaderboardButtonStyle.alignment = TextAnchor.LowerRight;
		showLeaderboardButtonStyle.normal.textColor = Color.white;
		showLeaderboardButtonContent = new GUIContent();
		showLeaderboardButtonContent.text = "~ TAP FOR LEADERBOARD ~";
		
		// The width is estimated as font size times character count: the prompt has 23 characters,
		// so at font size 26 it is 598 pixels wide. It is then placed that far plus a scaled
		// 20-pixel margin from the right edge.
		float labelWidth = showLeaderboardButtonStyle.fontSize * showLeaderboardButtonContent.text.Length;
		float labelX = actualScreenWidth - (labelWidth + DeviceBasedSizing.ScaleY(20));
		float labelY = actualScreenHeight - DeviceBasedSizing.ScaleY(40);
		showLeaderboardLabelRect = new Rect(labelX, 
											labelY, 
											labelWidth,
											showLeaderboardButtonStyle.fontSize);
		
		// The hit area is a strip along the bottom edge whose height is 4% of the screen width. On
		// a 1280-pixel-wide screen that is 51.2 pixels. It starts at the label's x and is a scaled
		// 20 pixels narrower than the label.
		float hitAreaDelta = actualScreenWidth * 0.04f;
		showLeaderboardButtonHitArea = new Rect (labelX,
												 actualScreenHeight - hitAreaDelta,
												 showLeaderboardLabelRect.width - DeviceBasedSizing.ScaleX(20),
		                                           hitAreaDelta);
	}

	/// <summary>
	/// This replaces the base Update; it repeats the Facebook check and adds the leaderboard check.
	/// The else-if makes a single tap trigger at most one of them.
	/// </summary>
	protected override void Update()
	{
		if(CheckForFacebookIntegrationTap())
		{
			TriggerFacebookIntegrationTap();
		}
		else if(HasTapped(showLeaderboardButtonHitArea) && OnShowLeaderboardTap != null)
		{
			OnShowLeaderboardTap();
		}
	}
	
	protected override void OnGUI()
	{
		base.OnGUI();
		
		GUI.Label(showLeaderboardLabelRect, showLeaderboardButtonContent, showLeaderboardButtonStyle);
	}
}
