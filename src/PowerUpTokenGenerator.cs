/*
 * Spawns power-up tokens from an effect pool, places each at a random point through its
 * PlanetaryGravity, and tracks how many are live so Generate stays under a limit. Kill and KillAll
 * detach each token from its parent anchor, recycle that anchor into OrbitContainerPool and
 * deactivate the token.
 */
using UnityEngine;

public class PowerUpTokenGenerator : MonoBehaviour
{
	public GameObject Globe;
	public GameObject Player;
	public GameObject PowerUpTokenPrefab;
	private int powerUpTokenCount;
	private PlayerStatistics playerStatistics;
	private static readonly Quaternion DEFAULT_ROTATION = Quaternion.Euler(Vector3.zero);

	void Awake()
	{
		powerUpTokenCount = 0;
		playerStatistics = Player.GetComponent<PlayerStatistics>();
	}

	public bool Generate()
	{
		bool generated = false;
		int powerUpTokenLimit = GetPowerUpTokenLimit(playerStatistics);
		// This local shadows the field of the same name; the limit is always 1, so Generate spawns
		// only when no token is live.
		int powerUpTokenCount = GetPowerUpTokenCount();
		if (powerUpTokenCount < powerUpTokenLimit)
		{
			Spawn();
			generated = true;
		}
		return generated;
	}

	private int GetPowerUpTokenLimit(PlayerStatistics playerStatistics)
	{
		return 1;
	}

	private int GetPowerUpTokenCount()
	{
		return powerUpTokenCount;
	}

	public PowerUpToken Spawn()
	{
		PowerUpTokenType powerUpTokenType = PowerUpTokenType.GetRandomType();
		return Spawn(powerUpTokenType);
	}

	public PowerUpToken Spawn(PowerUpTokenType powerUpTokenType)
	{
		GameObject token = CFX_SpawnSystem.GetNextObject(PowerUpTokenPrefab, true);
		PowerUpToken powerUpToken = token.GetComponent<PowerUpToken>();
		
		powerUpToken.SetTokenType(powerUpTokenType);
		
		powerUpToken.planetaryGravity.enabled = true;
		powerUpToken.planetaryGravity.MoveToRandomPoint();
		
		powerUpTokenCount++;
		return powerUpToken;
	}
	
	public void Kill(PowerUpToken powerUpToken)
	{
		var tokenGameObject = powerUpToken.gameObject;
		// Expects the token to have a parent anchor; the token is unparented before the anchor
		// goes back to the pool.
		var anchorGameObject = tokenGameObject.transform.parent.gameObject;
		tokenGameObject.transform.parent = null;
	    powerUpToken.planetaryGravity.enabled = false;
		OrbitContainerPool.Recycle(anchorGameObject);
        tokenGameObject.SetActive(false);
	    
		powerUpTokenCount--;
	}
	
    public void KillAll()
    {
		GameObject[] powerUpTokenGameObjects = GameObject.FindGameObjectsWithTag("PowerUpToken");
		
        foreach (var tokenGameObject in powerUpTokenGameObjects)
        {
			var anchorGameObject = tokenGameObject.transform.parent.gameObject;
			tokenGameObject.transform.parent = null;
		    
			var powerUpToken = tokenGameObject.GetComponent<PowerUpToken>();
		    powerUpToken.planetaryGravity.enabled = false;
			OrbitContainerPool.Recycle(anchorGameObject);
	        tokenGameObject.SetActive(false);
        }
		
		// Resets the count to zero in one step instead of decrementing per token.
		powerUpTokenCount = 0;
    }
}
