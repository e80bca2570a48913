/*
 * Allows at most one prompt per visit to game over. Entering game-over mode opens the chance, and
 * losing focus or leaving game over closes it.
 */
using UnityEngine;

public class Prompts : MonoBehaviour {
    public GameObject GameEngine;

    bool shown;

    void Awake() {
        GameOverMode gameOverMode = GameEngine.GetComponent<GameOverMode>();
        gameOverMode.OnModeEnable += OnGameOverModeEnable;
        gameOverMode.OnModeDisable += OnGameOverModeDisable;
    }


    public bool IsShowOpportunity { get; private set; }

    void OnApplicationFocus(bool focused) {
        if (!focused) {
            IsShowOpportunity = false;
        }
    }

    /// <summary>
    /// Returns true only for the call that actually showed its prompt. Later calls during the same
    /// visit return false.
    /// </summary>
    public bool RequestShow(IPrompt prompt) {
        bool showed = false;
        if (!shown && IsShowOpportunity) {
            prompt.Show();
            showed = shown = true;
        }
        return showed;
    }

    void OnGameOverModeEnable() {
        IsShowOpportunity = true;
        shown = false;
    }
    void OnGameOverModeDisable() {
        IsShowOpportunity = false;
    }
}
