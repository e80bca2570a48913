/*
 * Enumeration of three token kinds compared by reference; GetRandomType picks one uniformly, since
 * Random.Range with int arguments excludes the upper bound and yields 0, 1 or 2.
 */
using UnityEngine;

public class PowerUpTokenType
{
	public static PowerUpTokenType Shield = new PowerUpTokenType(null);
	public static PowerUpTokenType Bomb = new PowerUpTokenType(null);
	public static PowerUpTokenType Points = new PowerUpTokenType(null);

	private Texture2D texture;

	private PowerUpTokenType(Texture2D texture)
	{
		this.texture = texture;
	}

	public static PowerUpTokenType GetRandomType()
	{
		int rand = Random.Range(0, 3);
		PowerUpTokenType type = null;
		switch (rand)
		{
		case 0:
			type = PowerUpTokenType.Shield;
			break;
		case 1:
			type = PowerUpTokenType.Bomb;
			break;
		case 2:
			type = PowerUpTokenType.Points;
			break;
		}
		return type;
	}

}
