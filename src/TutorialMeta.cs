/*
 * Shows the tutorial's banked text, moon face and dialogue text only while the TutorialMode
 * component is enabled, by following its enable and disable events. Awake also places the dialogue
 * text a quarter of the way across the screen and a fifth of the way down.
 */
using UnityEngine;

public class TutorialMeta : MonoBehaviour {
	public GameObject GameEngine;

	public GUIText BankedText;
	public GUIText DialogueText;

	public GameObject InGameGUI;
	private MoonFace moonFace;

	void Awake() {
		moonFace = InGameGUI.GetComponent<MoonFace>();

		float screenW = Screen.width;
		float screenH = Screen.height;

		float dialogueX = screenW * 0.25f;
		float dialogueY = screenH * 0.2f;

		DialogueText.pixelOffset = new Vector2(dialogueX, screenH - dialogueY);

		GameMode gameMode = GameEngine.GetComponent("TutorialMode") as GameMode;

		gameMode.OnModeEnable += delegate {
			enabled = true;
		};

		gameMode.OnModeDisable += delegate {
			enabled = false;
		};
	}

	void OnEnable() {
		BankedText.enabled = true;
		moonFace.enabled = true;
		DialogueText.enabled = true;
	}

	void OnDisable() {
		BankedText.enabled = false;
		moonFace.enabled = false;
		DialogueText.enabled = false;
	}
}
