/*
 * Main menu mode, drawn over the bird's-eye view with immediate-mode GUI. Awake computes every
 * button and label rectangle once, as fractions of the screen size taken at wake time. Tutorial
 * and trophies sit on the left, the shield and bomb power-ups on the right, and a Facebook prompt
 * or a logo at the bottom left. A large invisible button over the centre raises OnGlobeTap. The
 * Facebook prompt is tappable only while the integration component is enabled and no login is
 * recorded. That login flag is refreshed on enable, on regaining focus, or by callers. Subclasses
 * reuse the tap helpers and layout fields.
 */
using UnityEngine;

public class MainMenuMode : BirdsEyeViewMode
{
	public delegate void FacebookIntegrationTapDelegate();
	public event FacebookIntegrationTapDelegate OnFacebookIntegrationTap;
	
	public delegate void GlobeTapDelegate();
	public event GlobeTapDelegate OnGlobeTap;
	
	/// <summary>
	/// Not read in this class.
	/// </summary>
	public GUIText BankedText;
	
	public GUISkin TutorialSkin;
	public GUISkin TrophiesSkin;
	public GUISkin FacebookConnectSkin;
	public GUISkin ShieldPowerUpSkin;
	public GUISkin BombPowerUpSkin;
	
	private GameModeManager gameModeManager;
	
	public GameObject FacebookIntegrationGameObject;
	private MonoBehaviour facebookIntegration;
	
	public Font font;
	
	private GUIStyle secondaryButtonStyle;
	
	private bool tutorialButtonInit = false;
	private GUIStyle tutorialButtonStyle;
	public Texture2D TutorialTexture;
	private GUIContent tutorialButtonContent;
	private Rect tutorialLabelRect;
	private Rect tutorialTextureRect;
	
	private bool trophiesButtonInit = false;
	private GUIStyle trophiesButtonStyle;
	public Texture2D TrophiesTexture;
	private GUIContent trophiesButtonContent;
	private Rect trophiesLabelRect;
	private Rect trophiesTextureRect;
	
	private bool facebookButtonInit = false;
	private GUIStyle facebookButtonStyle;
	public Texture2D FacebookConnectTexture;
	private GUIContent facebookButtonContent;
	private Rect facebookLabelRect;
	private Rect facebookTextureRect;
	private Rect facebookHitArea;
	private Rect renvitraLabelRect;
	public Texture2D RenvitraLogoTexture;
	
	private bool shieldPowerUpButtonInit = false;
	private GUIStyle shieldPowerUpButtonStyle;
	public Texture2D ShieldPowerUpTexture;
	private GUIContent shieldPowerUpButtonContent;
	private Rect shieldPowerUpLabelRect;
	private Rect shieldPowerUpTextureRect;
	
	private bool bombPowerUpButtonInit = false;
	private GUIStyle bombPowerUpButtonStyle;
	public Texture2D BombPowerUpTexture;
	private GUIContent bombPowerUpButtonContent;
	private Rect bombPowerUpLabelRect;
	private Rect bombPowerUpTextureRect;
	
	private Rect playNowButtonRect;

	/// <summary>
	/// Scaled font sizes computed once in Awake. They must be set before the Init methods run,
	/// since those read them.
	/// </summary>
	private int menuOptionFontSize30;
	private int menuOptionFontSize20;
	
	private bool isFBLoggedIn;
	
	/// <summary>
	/// Screen size taken once in Awake. Later resolution changes do not move the layout.
	/// </summary>
	protected float actualScreenWidth;
	protected float actualScreenHeight;
	
	protected override void Awake()
	{
		base.Awake();
		
		// These assignments come before the Init calls below because every Init method reads the
		// font sizes and the cached screen size.
		this.menuOptionFontSize30 = DeviceBasedSizing.Font(30);
		this.menuOptionFontSize20 = DeviceBasedSizing.Font(20);
		
		this.gameModeManager = gameObject.GetComponent<GameModeManager>();
		this.actualScreenWidth = Screen.width;
		this.actualScreenHeight = Screen.height;
		
		InitTutorialButton();
		InitTrophiesButton();
		InitFacebookButtonAndRenvitraLabel();
		InitShieldPowerUpButton();
		InitBombPowerUpButton();
		InitPlayNowButton();
	}
	
	protected override void OnEnable()
	{
		// The flag is refreshed before base.OnEnable, so the first OnGUI after entering the mode
		// already shows the correct Facebook button or logo.
		RefreshFacebookLoggedInFlag();
		base.OnEnable();
	}

	// When you touch an ad and return to the app, it's WAY different
	// than when you tap the home button yourself and return. This is our
	// hook to respond to the application focus state
	private void OnApplicationFocus(bool focused)
	{
		if (focused)
		{
			Debug.Log("Moil the Void regaining focus, refreshing Facebook flag");
			RefreshFacebookLoggedInFlag();
		}
	}
	
	public void RefreshFacebookLoggedInFlag(bool? loggedIn = null)
	{
		// An explicit value wins. Otherwise the stored "FacebookLogin" int must equal 1, and a
		// missing key reads as 0, meaning logged out.
		this.isFBLoggedIn = loggedIn.HasValue ? loggedIn.Value : PlayerPrefs.GetInt("FacebookLogin", 0) == 1;
	}

	private void InitTutorialButton()
	{
		this.tutorialButtonStyle = new GUIStyle();
		this.tutorialButtonStyle.font = font;
		this.tutorialButtonStyle.fontSize = this.menuOptionFontSize30;
		this.tutorialButtonStyle.normal.textColor = Color.white;
		this.tutorialButtonContent = new GUIContent();
		this.tutorialButtonContent.text = "TUTORIAL";
			
		// Figure out our label location and size
		float textureSize = this.actualScreenWidth * 0.1f;
		float textureWidth = textureSize;
		float textureX = this.actualScreenWidth * 0.045f;
		float textureY = this.actualScreenHeight * 0.275f;
		
		float labelX = this.actualScreenWidth * 0.025f;
		float labelY = this.actualScreenHeight * 0.4f;
		float labelWidth = this.tutorialButtonStyle.fontSize * this.tutorialButtonContent.text.Length;
		this.tutorialLabelRect = new Rect(labelX, 
		                                  labelY, 
		                                  labelWidth,
		                                  this.tutorialButtonStyle.fontSize);
		
		this.tutorialTextureRect = new Rect(textureX, textureY, textureSize, textureWidth);
	}
	
	private void InitTrophiesButton()
	{
		trophiesButtonStyle = new GUIStyle();
		trophiesButtonStyle.font = font;
		trophiesButtonStyle.fontSize = menuOptionFontSize30;
		trophiesButtonStyle.normal.textColor = Color.white;
		trophiesButtonContent = new GUIContent();
		trophiesButtonContent.text = "TROPHIES";
		
		// Figure out our label location and size
		float labelWidth = trophiesButtonStyle.fontSize * trophiesButtonContent.text.Length;
		float labelX = actualScreenWidth * 0.03f;
		float labelY = actualScreenHeight * 0.7f;
		trophiesLabelRect = new Rect(labelX, 
		                             labelY, 
		                             labelWidth,
		                             trophiesButtonStyle.fontSize);
		
		// Figure out our texture location and size
		float trophiesTextureSize = actualScreenWidth * 0.1f;
		float trophiesTextureWidth = trophiesTextureSize;
		float trophiesTextureX = actualScreenWidth * 0.06f;
		float trophiesTextureY = actualScreenHeight * 0.575f;
		trophiesTextureRect = new Rect(trophiesTextureX, 
		                               trophiesTextureY, 
		                               trophiesTextureSize, 
		                               trophiesTextureWidth);
	}
	
	private void InitFacebookButtonAndRenvitraLabel()
	{
		facebookIntegration = FacebookIntegrationGameObject.GetComponent("FacebookIntegration") as MonoBehaviour;
		facebookButtonStyle = new GUIStyle();
		facebookButtonStyle.font = font;
		facebookButtonStyle.fontSize = DeviceBasedSizing.Font(26);
		facebookButtonStyle.alignment = TextAnchor.LowerLeft;
		facebookButtonStyle.normal.textColor = Color.white;
		facebookButtonContent = new GUIContent();
		facebookButtonContent.text = "BRAG ON FACEBOOK!";
		
		// The label is 17 characters times the font size wide.
		float labelWidth = facebookButtonStyle.fontSize * facebookButtonContent.text.Length;
		
		float texturesize = actualScreenWidth * 0.04f;
		float texturewidth = texturesize;
		float textureX = DeviceBasedSizing.ScaleX(20);
		// The label starts after the left margin, the icon and a second scaled 20-pixel gap.
		float labelX = textureX + texturesize + DeviceBasedSizing.ScaleX(20);
		
		float labelY = actualScreenHeight - DeviceBasedSizing.ScaleY(40);
		float texturey = labelY - texturewidth / 4; // Move the logo UP a bit as the way it is drawn makes the text look too low if you just spec vertically centered
		
		facebookLabelRect = new Rect(labelX, 
		                             labelY, 
		                             labelWidth,
		                             facebookButtonStyle.fontSize);
		
		facebookTextureRect = new Rect (textureX, 
		                                texturey,
		                                texturesize, 
		                                texturewidth);
		// The width and height are already equal here, so this keeps the icon square if either
		// calculation is changed.
		facebookTextureRect.height = facebookTextureRect.width;
		
		// The logo shown in place of the Facebook prompt uses the icon's x and the label's y and
		// width.
		renvitraLabelRect = new Rect(textureX, 
		                                labelY, 
		                                labelWidth, 
		                                facebookButtonStyle.fontSize);
		
		// The hit area starts at the icon's corner and spans the icon plus the label width. Its
		// height is the icon's height, so it covers the icon fully but the label only partly.
		facebookHitArea = new Rect (facebookTextureRect.x,
									facebookTextureRect.y,
									facebookLabelRect.width + facebookTextureRect.width,
		                            facebookTextureRect.height);
	}
	
	private void InitShieldPowerUpButton()
	{
		shieldPowerUpButtonStyle = new GUIStyle();
		shieldPowerUpButtonStyle.font = font;
		shieldPowerUpButtonStyle.fontSize = menuOptionFontSize30;
		shieldPowerUpButtonStyle.normal.textColor = Color.white;
		shieldPowerUpButtonContent = new GUIContent();
		shieldPowerUpButtonContent.text = "SHIELD";
		
		// Figure out our label location and size
		float shieldLabelWidth = shieldPowerUpButtonStyle.fontSize * shieldPowerUpButtonContent.text.Length;
		// Mirrors the tutorial button on the right side, at 85.5% of the width.
		float shieldLabelX = actualScreenWidth * 0.855f;
		float shieldLabelY = actualScreenHeight * 0.4f;
		shieldPowerUpLabelRect = new Rect(shieldLabelX, 
		                                  shieldLabelY, 
		                                  shieldLabelWidth,
		                                  shieldPowerUpButtonStyle.fontSize);
		
		// Figure out our texture location and size
		float shieldTextureSize = actualScreenWidth * 0.1f;
		float shieldTextureWidth = shieldTextureSize;
		float shieldTextureX = actualScreenWidth * 0.855f;
		float shieldTextureY = actualScreenHeight * 0.275f;
		shieldPowerUpTextureRect = new Rect(shieldTextureX, 
		                                    shieldTextureY, 
		                                    shieldTextureSize, 
		                                    shieldTextureWidth);
	}
	
	private void InitBombPowerUpButton()
	{
		bombPowerUpButtonStyle = new GUIStyle();
		bombPowerUpButtonStyle.font = font;
		bombPowerUpButtonStyle.fontSize = menuOptionFontSize30;
		bombPowerUpButtonStyle.normal.textColor = Color.white;
		bombPowerUpButtonContent = new GUIContent();
		bombPowerUpButtonContent.text = "BOMB";
		
		// Figure out our label location and size
		float bombLabelWidth = bombPowerUpButtonStyle.fontSize * bombPowerUpButtonContent.text.Length;
		// The bomb label and icon sit slightly left of the shield column, at 83.5% and 84% of the
		// width, on the same rows as trophies.
		float bombLabelX = actualScreenWidth * 0.835f;
		float bombLabelY = actualScreenHeight * 0.7f;
		bombPowerUpLabelRect = new Rect(bombLabelX, 
		                                  bombLabelY, 
		                                  bombLabelWidth,
		                                  bombPowerUpButtonStyle.fontSize);
		
		// Figure out our texture location and size
		float bombTextureSize = actualScreenWidth * 0.1f;
		float bombTextureWidth = bombTextureSize;
		float bombTextureX = actualScreenWidth * 0.84f;
		float bombTextureY = actualScreenHeight * 0.575f;
		bombPowerUpTextureRect = new Rect(bombTextureX, 
		                                    bombTextureY, 
		                                    bombTextureSize, 
		                                    bombTextureWidth);
	}
	
	private void InitPlayNowButton()
	{
		// The play button covers the middle 40% of the width and 86% of the height. On a 1000x600
		// screen that is (300, 42, 400, 516), so taps there go to the globe.
		float x = actualScreenWidth * 0.3f;
		float y = actualScreenHeight * 0.07f;
		float w = actualScreenWidth * 0.4f;
		float h = actualScreenHeight * 0.86f;
		playNowButtonRect = new Rect(x, y, w, h);
	}
	
	/// <summary>
	/// Virtual so game-over mode can add its own tap checks. Subclasses that override it must
	/// repeat this check.
	/// </summary>
	protected virtual void Update()
	{
		if(CheckForFacebookIntegrationTap())
		{
			TriggerFacebookIntegrationTap();
		}
	}
	
	protected void TriggerFacebookIntegrationTap()
	{
		// Raising the event with no subscribers would throw, so taps do nothing until something
		// subscribes.
		if(OnFacebookIntegrationTap != null)
		{
			OnFacebookIntegrationTap();
		}
	}
	
	protected bool HasTapped(Rect rect)
	{
		bool hasTapped = false;
		// A null input position means no tap this frame, so the method returns false.
		Vector2? inputPosition = DeviceBasedSizing.InputPosition; 
		if(inputPosition != null)
		{
			hasTapped = rect.Contains(inputPosition.Value);
		}
		return hasTapped;
	}
	
	protected bool CheckForFacebookIntegrationTap()
	{
		// Tappable only while the Facebook button shows; the logo drawn in its place is not.
		return (isFBLoggedIn || !facebookIntegration.enabled) ? false : HasTapped(facebookHitArea);
	}

	protected virtual void OnGUI()
	{
		// Each texture button sets its own skin first, because GUI.Button draws with the current
		// GUI.skin. The labels pass an explicit style instead.
		GUI.skin = TutorialSkin;
		if (GUI.Button(this.tutorialTextureRect, TutorialTexture))
		{
			gameModeManager.Tutorial();
		}
		GUI.Label(this.tutorialLabelRect, this.tutorialButtonContent, this.tutorialButtonStyle);
		
		GUI.skin = TrophiesSkin;
		if (GUI.Button(trophiesTextureRect, TrophiesTexture))
		{
			gameModeManager.Trophies();
		}
		GUI.Label(trophiesLabelRect, trophiesButtonContent, trophiesButtonStyle);
		
		GUI.skin = FacebookConnectSkin;
		// Must match the rule in CheckForFacebookIntegrationTap, so the prompt is drawn exactly
		// when it can be tapped.
		if (facebookIntegration.enabled && !isFBLoggedIn)
		{
			GUI.Label(facebookLabelRect, facebookButtonContent, facebookButtonStyle);
			GUI.Label(facebookTextureRect, FacebookConnectTexture);
		}
		else
		{
			GUI.Label(renvitraLabelRect, RenvitraLogoTexture, facebookButtonStyle);
		}
		
		GUI.skin = ShieldPowerUpSkin;
		if (GUI.Button(shieldPowerUpTextureRect, ShieldPowerUpTexture))
		{
			gameModeManager.ShieldPowerUpDetails();
		}
		GUI.Label(shieldPowerUpLabelRect, shieldPowerUpButtonContent, shieldPowerUpButtonStyle);
		
		GUI.skin = BombPowerUpSkin;
		if (GUI.Button(bombPowerUpTextureRect, BombPowerUpTexture))
		{
			gameModeManager.BombPowerUpDetails();
		}
		GUI.Label(bombPowerUpLabelRect, bombPowerUpButtonContent, bombPowerUpButtonStyle);
		
		// The enabled and subscriber checks come first, so the empty button is not even drawn
		// unless a globe-tap handler exists.
		if (this.enabled && OnGlobeTap != null && GUI.Button(playNowButtonRect, string.Empty))
		{
			OnGlobeTap();
		}
	}
}
