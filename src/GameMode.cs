/*
 * Base for the game modes on the game engine object. Awake gathers shared components from this
 * object and from the object named Player. Enabling or disabling a mode raises OnModeEnable or
 * OnModeDisable for listeners; the shown subclasses call the base versions to raise them, some
 * only after a camera transition. The TryEnable and TryDisable helpers skip null entries.
 */
using UnityEngine;

public abstract class GameMode : MonoBehaviour {
	public GUISkin GuiSkin;

	protected Cameras Cameras;
	protected AsteroidGenerator AsteroidGenerator;
	protected GameModeManager GameModeManager;
	protected PlayerStatistics PlayerStatistics;
	protected PlayerTrophies PlayerTrophies;
	protected GameObject Player;

	public event ModeDelegate OnModeEnable;
	public event ModeDelegate OnModeDisable;

	public delegate void ModeDelegate();

	protected virtual void Awake() {
		AsteroidGenerator = gameObject.GetComponent<AsteroidGenerator>();
		Cameras = gameObject.GetComponent<Cameras>();
		GameModeManager = gameObject.GetComponent<GameModeManager>();
		// Needs an active object named Player in the scene when Awake runs, since the next lines
		// read its components.
		Player = GameObject.Find("Player");
		PlayerStatistics = Player.GetComponent<PlayerStatistics>();
		PlayerTrophies = Player.GetComponent<PlayerTrophies>();
	}

	protected virtual void OnEnable() {
		if (OnModeEnable != null) {
			OnModeEnable();
		}
	}

	protected virtual void OnDisable() {
		if (OnModeDisable != null) {
			OnModeDisable();
		}
	}

	protected void TryEnable(MonoBehaviour script) {
		if (script != null) {
			script.enabled = true;
		}
	}

	protected void TryDisable(MonoBehaviour script) {
		if (script != null) {
			script.enabled = false;
		}
	}

	protected void TryEnable(MonoBehaviour[] scripts) {
        for (int i = 0; i < scripts.Length; i++) {
            MonoBehaviour script = scripts[i];
			if (script != null) {
				script.enabled = true;
			}
        }
	}

	protected void TryDisable(MonoBehaviour[] scripts) {
		for (int i = 0; i < scripts.Length; i++) {
			MonoBehaviour script = scripts[i];
			if (script != null) {
				script.enabled = false;
			}
		}
    }
}
