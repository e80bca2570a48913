/*
 * Draws the moon's face in one of four expressions. It is placed at the bottom left during play
 * and at a fixed spot during the tutorial; whichever mode enabled last sets the rectangle. An
 * expression can be shown indefinitely or for a set number of seconds, after which Update reverts
 * it to the straight face. The face is drawn every GUI pass at depth 0.
 */
using UnityEngine;

public class MoonFace : MonoBehaviour
{
	public const float EXPRESSION_DURATION = 4.0f;
	public const float NO_EXPIRY = -1.0f;
	
	public GameObject GameEngine;
	
	public Texture2D StraightExpression;
	public Texture2D ExcitedExpression;
	public Texture2D SadExpression;
	public Texture2D HappyExpression;
	private Texture2D currentExpression;
	
	public float Width { get; private set; }
	/// <summary>
	/// Always equal to Width, so the face is drawn square.
	/// </summary>
	public float Height { get { return Width; } } // always should be square
	
	float actualScreenWidth;
	float actualScreenHeight;
	
	Rect inGamePosition;
	Rect tutorialPosition;
	Rect BoundingRect;
	
	float expiry = NO_EXPIRY;
	
	void Awake()
	{
		this.actualScreenWidth = Screen.width;
		this.actualScreenHeight = Screen.height;
		// Moon size compared to the screen is pre-determined based art resize
		this.Width = this.actualScreenWidth * 0.1375f; 
		
		GameMode inGameMode = GameEngine.GetComponent("InGameMode") as GameMode;
		GameMode tutorialMode = GameEngine.GetComponent("TutorialMode") as GameMode;
		
		float size = this.Height;
	
		float x = DeviceBasedSizing.ScaleX(40);
		// The bottom margin equals the left margin: x plus the face size are subtracted from the
		// screen height.
		float y = actualScreenHeight - (x + size);
		this.inGamePosition = new Rect(x, y, Width, size);

		// A 1280-pixel-wide screen gives a face width of 176. The tutorial x is then 230.4 - 88 =
		// 142.4, centring the face on 18% of the width.
		this.tutorialPosition = new Rect (actualScreenWidth * 0.18f - Width / 2f, // he moves around some, need to actually center him
			                              actualScreenHeight * 0.2f, 
			                              Width, 
			                              size);
		
		// Play always starts from the straight face. The tutorial only moves the face and keeps
		// whatever expression it had.
		inGameMode.OnModeEnable += () => 
		{
			this.currentExpression = StraightExpression;
			this.BoundingRect = this.inGamePosition;
		};
		
		tutorialMode.OnModeEnable += () =>  
		{
			this.BoundingRect = this.tutorialPosition;
		};
	}
	
	public void ShowStraight(float duration = NO_EXPIRY)
	{
		show(this.StraightExpression, duration);
	}

	public void ShowExcited(float duration = NO_EXPIRY)
	{
		show(this.ExcitedExpression, duration);
	}
	
	public void ShowSad(float duration = NO_EXPIRY)
	{
		show(this.SadExpression, duration);
	}
	
	public void ShowHappy(float duration = NO_EXPIRY)
	{
		show(this.HappyExpression, duration);
	}
	
	private void show(Texture2D moonFace, float duration = NO_EXPIRY)
	{
		this.currentExpression = moonFace;
		// NO_EXPIRY keeps the face until the next show call. Otherwise, a duration of 4 at
		// Time.time 10 gives an expiry of 14.
		this.expiry = duration == NO_EXPIRY ? NO_EXPIRY : Time.time + duration;
	}
	
	void Update ()
	{
		// The expiry is not cleared, so after it passes the straight face is reassigned every
		// frame until another show call sets a new expiry.
		if (this.expiry != NO_EXPIRY && Time.time >= this.expiry)
		{
			this.currentExpression = this.StraightExpression;
		}
	}
	
	void OnGUI()
	{
		GUI.depth = 0;
		GUI.DrawTexture(this.BoundingRect, currentExpression);
	}
}
