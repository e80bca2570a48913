using UnityEngine;

/// <summary>
/// Each asteroid that hits the player costs a part of its health; the run ends at none.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public const float ASTEROID_DAMAGE = 2.5f;
	public const float DURATION_OF_SAD_MOONFACE = 3f;

	public GameObject GameEngine;
	public GameObject InGameGUI;

	public HealthCounter Health { get; private set; }
	private GameModeManager gameModeManager;
	private MoonFace moonFace;

	void Awake()
	{
		Health = new HealthCounter();
		gameModeManager = GameEngine.GetComponent<GameModeManager>();
		moonFace = InGameGUI.GetComponent<MoonFace>();
	}

	void OnEnable()
	{
		Health.Reset();
	}

	void OnCollisionEnter(Collision collision)
	{
		if (enabled && collision.gameObject.CompareTag("Asteroid"))
		{
			Health.Subtract(ASTEROID_DAMAGE);
			moonFace.ShowSad(DURATION_OF_SAD_MOONFACE);
			collision.gameObject.GetComponent<Asteroid>().KillAndSpawn();
			if (Health.Value <= Health.Min())
			{
				gameModeManager.GameOver();
			}
		}
	}
}
