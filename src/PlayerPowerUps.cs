using UnityEngine;

/// <summary>
/// The player's shield and bomb; while enabled, a button for each shows its count and sets it off.
/// </summary>
public class PlayerPowerUps : MonoBehaviour
{
	public PlayerShield Shield { get; private set; }
	public PlayerBomb Bomb { get; private set; }

	void Awake()
	{
		Shield = GetComponent<PlayerShield>();
		Bomb = GetComponent<PlayerBomb>();
	}

	void OnGUI()
	{
		// Two buttons side by side in the bottom right corner.
		float width = GeneralMeta.ButtonWidth + DeviceBasedSizing.ScaleX(10);
		float y = Screen.height - GeneralMeta.ButtonHeight - DeviceBasedSizing.ScaleY(10);
		if (GUI.Button(GeneralMeta.ButtonRect(Screen.width - 2 * width, y), "SHIELD " + Shield.RemainingActivations, GeneralMeta.ButtonStyle))
		{
			Shield.Activate();
		}
		if (GUI.Button(GeneralMeta.ButtonRect(Screen.width - width, y), "BOMB " + Bomb.RemainingActivations, GeneralMeta.ButtonStyle))
		{
			Bomb.Activate();
		}
	}
}
