/*
 * A component with no members; the scene adds it to the player.
 */
using UnityEngine;

public class PlanetaryBeing : MonoBehaviour {
}
