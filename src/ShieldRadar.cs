/*
 * Collision area of the shield: each asteroid that hits it removes one of the shield's collisions,
 * counts as killed by the shield, triggers a sad moon face and is respawned through KillAndSpawn.
 */
using UnityEngine;

public class ShieldRadar : MonoBehaviour
{
	private const float DURATION_OF_SAD_MOONFACE = 3f;
	public Shield Shield { get; private set; }
	public GameObject InGameGUI;
	private PlayerStatistics playerStatistics;
	private MoonFace moonFace;
	
	void Awake()
	{
		GameObject player = GameObject.Find("Player");
		playerStatistics = player.GetComponent<PlayerStatistics>();
		moonFace = InGameGUI.GetComponent<MoonFace>();	
	}
	
	void Start()
	{
		// The parent is expected to carry the Shield component.
		Shield = transform.parent.gameObject.GetComponent<Shield>();
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.CompareTag("Asteroid"))
		{
			Asteroid asteroid = collision.gameObject.GetComponent<Asteroid>();
			OnAsteroidEnter(asteroid);
		}
	}

	void OnAsteroidEnter(Asteroid asteroid)
	{
		Debug.Log("Shield collision");
		Shield.CollisionsLeft--;
		playerStatistics.Current.AsteroidsKilledByShield++;
		moonFace.ShowSad(DURATION_OF_SAD_MOONFACE);
		asteroid.KillAndSpawn();
	}
}
