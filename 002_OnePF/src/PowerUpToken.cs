using UnityEngine;

public class PowerUpToken : MonoBehaviour
{
	public PlanetaryGravity planetaryGravity { get; private set; }
	private PowerUpTokenType type;
	private PowerUpTokenGenerator powerUpTokenGenerator;
	private PlayerStatistics playerStatistics;
	private Orbit orbit;

	void Awake()
	{
		GameObject player = GameObject.Find("Player");
		playerStatistics = player.GetComponent<PlayerStatistics>();
		powerUpTokenGenerator = GameObject.Find("GameEngine").GetComponent<PowerUpTokenGenerator>();
		orbit = GetComponent<Orbit>();
		planetaryGravity = GetComponent<PlanetaryGravity>();
	}

	void Update()
	{
		if (gameObject.active)
		    transform.Rotate(Vector3.up * 5, Space.Self);
	}

	public void SetTokenType(PowerUpTokenType newType)
	{
		if (newType != type)
		{
			type = newType;
		}
	}

	public PowerUpTokenType GetTokenType()
	{
		return type;
	}

	public void Kill()
	{
		powerUpTokenGenerator.Kill(this);
	}
}
