/*
 * Draws the trophies screen with immediate-mode GUI. Awake lays out a title, a planet icon and the
 * shield, bomb and points column headers in screen pixels. It also precomputes one group of
 * rectangles per trophy for a scrollable list. The component follows the trophies mode's enable
 * and disable events and also turns itself off when a camera transition starts. Update turns touch
 * drags into scroll offset, and OnGUI draws the headers and each trophy row inside a scroll view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrophiesMeta : MonoBehaviour {
	private const float MAGNITUDE_SENSITIVITY_SCALAR = 8.0f;

	public GameObject GameEngine;

	public GameObject Player;
	private Cameras Cameras;

	public GUIText TitleText;
	public GUITexture Icon;

	public GUITexture ShieldIcon;
	public GUITexture BombIcon;
	public GUITexture PointsIcon;
	public Texture2D TrophyWonIcon;

	private Rect shieldLabelRect;
	private Rect bombLabelRect;
	private Rect pointsLabelRect;
	private float rewardWidth;
	private float rewardHeight;
	private float trophyWonWidth;

	private float trophyWonX;
	private float shieldRewardX;
	private float bombRewardX;
	private float pointsRewardX;

	public Font NameFont;
	public Color NameColor;
	public Font DescriptionFont;

	private PlayerTrophies PlayerTrophies;

	private float rowHeight;
	private Rect clientRect;
	private Rect viewportRect;
	/// <summary>
	/// Sized from the count read in Awake; OnGUI and UpdateTrophiesWonIcons index it while
	/// enumerating PlayerTrophies, so they rely on the same number and order of trophies.
	/// </summary>
	private TrophyGUIRectGroup[] trophyGUIRectGroups;

	private struct TrophyGUIRectGroup {
		public Rect Name;
		public Rect Description;
		public Rect TrophyWon;
		public string[] Rewards;
		public Rect[] RewardRects;
	}

	private GUIStyle nameStyle;
	private GUIStyle descriptionStyle;
	private GUIStyle rewardStyle;

	int trophyCount;

	float yGutter;

	void Awake() {
		// Vertical gap between rows; each row is this gap plus the name and description font
		// sizes, so unscaled values of 30, 65 and 25 give 120 px rows.
		yGutter = DeviceBasedSizing.ScaleY(30.0f);
        PlayerTrophies = Player.GetComponent<PlayerTrophies>();

		GameMode gameMode = GameEngine.GetComponent<TrophiesMode>();
		Cameras = GameEngine.GetComponent<Cameras>();

		trophyCount = PlayerTrophies.Count;

		nameStyle = new GUIStyle();
		nameStyle.font = NameFont;
		nameStyle.fontSize = DeviceBasedSizing.Font(65);
		nameStyle.normal.textColor = NameColor;

		descriptionStyle = new GUIStyle();
		descriptionStyle.font = DescriptionFont;
		descriptionStyle.fontSize = DeviceBasedSizing.Font(25);
		descriptionStyle.normal.textColor = Color.white;

		rewardStyle = new GUIStyle();
		rewardStyle.font = DescriptionFont;
		rewardStyle.fontSize = DeviceBasedSizing.Font(25);
		rewardStyle.normal.textColor = Color.white;
		rewardStyle.alignment = TextAnchor.MiddleCenter;

		rowHeight = yGutter + nameStyle.fontSize + descriptionStyle.fontSize;

		float edgeGutterX = DeviceBasedSizing.ScaleX(20.0f);
		float screenW = Screen.width;
		float screenH = Screen.height;

		Vector2 titleTextPixelOffset = new Vector2(screenW * 0.5f, screenH * 0.90f);
		titleTextPixelOffset.x += DeviceBasedSizing.ScaleX(50.0f);
		TitleText.pixelOffset = titleTextPixelOffset;

		float planetHalfScreenSize = DeviceBasedSizing.ScaleX(100.0f);

		float planetX = screenW * 0.375f;
		float planetY = screenH * 0.8375f;

		Icon.pixelInset = new Rect(planetX, planetY, planetHalfScreenSize, planetHalfScreenSize);

		rewardWidth = DeviceBasedSizing.ScaleX(100.0f);
		rewardHeight = rewardWidth;

		// The scroll content is as tall as all trophy rows together and as wide as the screen
		// minus a gutter on both sides.
		viewportRect = new Rect(0, 0, screenW - edgeGutterX * 2, trophyCount * rowHeight);

		// The three reward columns sit side by side at the right of the content, one reward width
		// each; an 800 px content width with 100 px rewards puts them at 500, 600 and 700.
		shieldRewardX = viewportRect.width - rewardWidth * 3;
		bombRewardX = shieldRewardX + rewardWidth;
		pointsRewardX = bombRewardX + rewardWidth;

		trophyWonWidth = DeviceBasedSizing.ScaleX(30.0f);
		trophyWonX = shieldRewardX - trophyWonWidth - DeviceBasedSizing.ScaleX(25.0f);

		float rewardIconY = Icon.pixelInset.y - Icon.pixelInset.height / 2;

		ShieldIcon.pixelInset = new Rect(
			shieldRewardX,
			rewardIconY,
			rewardWidth,
			rewardHeight);

		BombIcon.pixelInset = new Rect(
			bombRewardX + rewardWidth / 4,
			rewardIconY,
			rewardWidth,
			rewardHeight);

		PointsIcon.pixelInset = new Rect(
			pointsRewardX + rewardWidth / 3,
			rewardIconY,
			rewardWidth,
			rewardHeight);

		// OnGUI counts y down from the top of the screen, so subtracting the planet icon's y from
		// the screen height gives the header labels a top-down position.
		float rewardLabelY = screenH - Icon.pixelInset.y;

		shieldLabelRect = ShieldIcon.pixelInset;
		shieldLabelRect.y = rewardLabelY;
		shieldLabelRect.x += DeviceBasedSizing.ScaleX(5.0f);

		bombLabelRect = BombIcon.pixelInset;
		bombLabelRect.y = rewardLabelY;
		bombLabelRect.x = bombRewardX + rewardWidth / 5;

		pointsLabelRect = PointsIcon.pixelInset;
		pointsLabelRect.y = rewardLabelY;

		// The scroll area starts one reward height below the header labels and runs to the bottom
		// of the screen; it is inset by a gutter on the left only.
		float clientRectTop = rewardLabelY + rewardHeight;
		float clientWidth = screenW - edgeGutterX;
		float clientRectHeight = screenH - clientRectTop;

		clientRect = new Rect(edgeGutterX, clientRectTop, clientWidth, clientRectHeight);

		InitTrophyGUIRectGroups();

		// These handlers keep the component, and so its Update and OnGUI, running only while the
		// trophies mode is enabled.
		gameMode.OnModeEnable += delegate {
			enabled = true;
		};

		gameMode.OnModeDisable += delegate {
			enabled = false;
		};

		PlayerTrophies.OnTrophiesWon += delegate(IList<Trophy> trophies) {
			if (enabled) {
				UpdateTrophiesWonIcons();
			}
		};
	}

	private void InitTrophyGUIRectGroups() {
		trophyGUIRectGroups = new TrophyGUIRectGroup[trophyCount];

		float halfRowHeight = rowHeight / 2;

		float y = 0;

		float nameWidth = viewportRect.width * 0.6f;
		float nameHeight = nameStyle.fontSize;

		float descriptionWidth = viewportRect.width * 0.6f;
		float descriptionHeight = descriptionStyle.fontSize;

		// These locals shadow the fields of the same names. Row cells are placed relative to the
		// bomb column: bomb moves 2.5 left, points sits one width plus 12.5 to its right, and
		// shield one width plus 15 to its left, all scaled.
		float offsetX = DeviceBasedSizing.ScaleX(2.5f);
		float bombRewardX = this.bombRewardX - offsetX;

		offsetX = DeviceBasedSizing.ScaleX(12.5f);
		float pointRewardX = bombRewardX + rewardWidth + offsetX;

		offsetX = DeviceBasedSizing.ScaleX(15.0f);
		float shieldRewardX = bombRewardX - rewardWidth - offsetX;

		int i = 0;
		foreach (Trophy trophy in PlayerTrophies) {
			TrophyGUIRectGroup guiRectGroup = new TrophyGUIRectGroup();
			guiRectGroup.Name = new Rect(0, y, nameWidth, nameHeight);
			guiRectGroup.Description = new Rect(0, y + nameHeight, descriptionWidth, descriptionHeight);
			TrophyReward trophyReward = trophy.Reward;
			guiRectGroup.Rewards = new string[3];
			guiRectGroup.RewardRects = new Rect[3];
			// Centres a font-sized cell in the row: with 120 px rows and a 25 px font, integer
			// division halves 25 to 12, so the cell starts at y + 48.
			float rewardY = y + halfRowHeight - rewardStyle.fontSize / 2;

			guiRectGroup.Rewards[0] = trophyReward.ShieldReward;
			guiRectGroup.RewardRects[0] = new Rect(shieldRewardX, rewardY, rewardWidth, rewardStyle.fontSize);

			guiRectGroup.Rewards[1] = trophyReward.BombReward;
			guiRectGroup.RewardRects[1] = new Rect(bombRewardX, rewardY, rewardWidth, rewardStyle.fontSize);

			guiRectGroup.Rewards[2] = trophyReward.PointsReward;
			guiRectGroup.RewardRects[2] = new Rect(pointRewardX, rewardY, rewardWidth, rewardStyle.fontSize);

			trophyGUIRectGroups[i++] = guiRectGroup;

			y += rowHeight;
		}
	}

	private void UpdateTrophiesWonIcons() {
		float halfRowHeight = rowHeight / 2;

		float y = 0;
		int i = 0;
		foreach (Trophy trophy in PlayerTrophies) {
			float rewardY = y + halfRowHeight - rewardStyle.fontSize / 2;
			// Trophies not yet won get an empty rectangle, so OnGUI draws their icon at zero size.
			trophyGUIRectGroups[i++].TrophyWon = trophy.HasWon() ? new Rect(trophyWonX, rewardY, trophyWonWidth, trophyWonWidth) : new Rect(0, 0, 0, 0);
			y += rowHeight;
		}
	}

	protected virtual void OnEnable() {
		// Unsubscribing in both OnDisabling and OnDisable keeps repeated enables from attaching
		// the handler twice.
		Cameras.OnCameraTransitionStart += OnDisabling;

		UpdateTrophiesWonIcons();

		scrollPosition = Vector2.zero;

		TitleText.enabled = true;
		Icon.enabled = true;
		ShieldIcon.enabled = true;
		BombIcon.enabled = true;
		PointsIcon.enabled = true;
	}

	/// <summary>
	/// Turns the screen off as soon as any camera transition starts, so it is not drawn during the
	/// move to another mode.
	/// </summary>
	protected virtual void OnDisabling() {
		Cameras.OnCameraTransitionStart -= OnDisabling;
		enabled = false;
	}

	protected virtual void OnDisable() {
		Cameras.OnCameraTransitionStart -= OnDisabling;
		TitleText.enabled = false;
		Icon.enabled = false;
		ShieldIcon.enabled = false;
		BombIcon.enabled = false;
		PointsIcon.enabled = false;
	}

	Vector2 scrollPosition;

	void Update() {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Moved) {
				// Each moved touch adds eight times its frame's vertical travel to the scroll
				// offset, so a 10 px drag scrolls 80 px.
				scrollPosition.y += touch.deltaPosition.y * MAGNITUDE_SENSITIVITY_SCALAR;
			}
		}
	}

	void OnGUI() {
		GUI.Label(shieldLabelRect, "SHIELD", rewardStyle);
		GUI.Label(bombLabelRect, "BOMB", rewardStyle);
		GUI.Label(pointsLabelRect, "POINTS", rewardStyle);

		scrollPosition = GUI.BeginScrollView(clientRect, scrollPosition, viewportRect);

			int i = 0;
            foreach (Trophy trophy in PlayerTrophies) {
				TrophyGUIRectGroup guiRectGroup = trophyGUIRectGroups[i++];
				GUI.Label(guiRectGroup.Name, trophy.Name, nameStyle);
				GUI.Label(guiRectGroup.Description, trophy.Description, descriptionStyle);
				GUI.Label(guiRectGroup.TrophyWon, TrophyWonIcon);
				GUI.Label(guiRectGroup.RewardRects[0], guiRectGroup.Rewards[0], rewardStyle);
				GUI.Label(guiRectGroup.RewardRects[1], guiRectGroup.Rewards[1], rewardStyle);
				GUI.Label(guiRectGroup.RewardRects[2], guiRectGroup.Rewards[2], rewardStyle);
            }

		GUI.EndScrollView();
	}
}
