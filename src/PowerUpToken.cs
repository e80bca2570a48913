/*
 * Collectible token that spins each frame and, when the player's body touches it, grants a shield,
 * a bomb or points according to its type, shows a notification, counts the claim and hands itself
 * back to the generator. Its references to the player, GUI and generator are found by object name
 * in Awake.
 */
using UnityEngine;

public class PowerUpToken : MonoBehaviour
{
	public PlanetaryGravity planetaryGravity { get; private set; }
	private PowerUpTokenType type;
	private PowerUpTokenGenerator powerUpTokenGenerator;
	private PlayerStatistics playerStatistics;
	private Orbit orbit;
	private PlayerPowerUps playerPowerUps;
	private PlayerScore playerScore;
	private PowerUpTokenNotification notification;
	public const int POINTS = 5000;

	void Awake()
	{
		GameObject player = GameObject.Find("Player");
		playerStatistics = player.GetComponent<PlayerStatistics>();
		playerPowerUps = player.GetComponent<PlayerPowerUps>();
		playerScore = player.GetComponent<PlayerScore>();
		notification = GameObject.Find("InGameGUI").GetComponent<PowerUpTokenNotification>();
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

	// Touched by the player: the token is claimed.
	void OnTriggerEnter(Collider collider)
	{
		if (!collider.CompareTag("PlayerBody"))
			return;
		// Any type other than Shield or Bomb, including a type never set, falls through to the
		// points reward.
		if (type == PowerUpTokenType.Shield)
		{
			playerPowerUps.Shield.RemainingActivations++;
			notification.Text = "+1 SHIELD";
		}
		else if (type == PowerUpTokenType.Bomb)
		{
			playerPowerUps.Bomb.RemainingActivations++;
			notification.Text = "+1 BOMB";
		}
		else
		{
			playerScore.Score.Add(POINTS);
			notification.Text = "+" + POINTS + " POINTS";
		}
		playerStatistics.Current.PowerUpsClaimed++;
		// Kill routes through the generator, which also lowers its live-token count.
		Kill();
	}

	public void Kill()
	{
		powerUpTokenGenerator.Kill(this);
	}
}
