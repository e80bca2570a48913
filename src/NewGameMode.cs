/*
 * Marker mode for the new-game menu, with everything inherited from MainMenuMode.
 */
using UnityEngine;

public class NewGameMode : MainMenuMode {
}
