/*
 * Common base for the shield and bomb power-up detail modes; adds nothing.
 */
using UnityEngine;

public abstract class PowerUpDetailsMode : GameMode {
}
