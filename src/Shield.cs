using UnityEngine;

/// <summary>
/// Each active orb stands for one collision the shield can absorb, up to four; the radar is active
/// whenever at least one remains.
/// </summary>
public class Shield : MonoBehaviour
{
	public const int DEFAULT_SHIELD_STRENGTH = 1;
	public const int MAX_COLLISIONS_LEFT = 4;
	public const int MIN_COLLISIONS_LEFT = 0;
	public ShieldRadar Radar { get; private set; }
	public GameObject Orb1GameObject;
	public GameObject Orb2GameObject;
	public GameObject Orb3GameObject;
	public GameObject Orb4GameObject;
	public GameObject RadarGameObject;
	public GameObject OrbPrefab;
	public GameObject RadarPrefab;
	public GameObject ElectricityBallPrefab;
	private bool skip;
	private PlayerStatistics playerStatistics;
	public GameObject ShieldCountdownTimer;
	private ShieldCountdownTimer countdownTimer;

	private int _collisionsLeft;
	private int _shieldStrength = DEFAULT_SHIELD_STRENGTH;
	/// <summary>
	/// Replaced in Start by the four inspector orbs, whose order decides which orb shows for each
	/// count.
	/// </summary>
	private GameObject[] orbs = new GameObject[4];

	void Awake()
	{
		// Player is the parent object, so the shield must already be a child of the player here.
		playerStatistics = Player.GetComponent<PlayerStatistics>();
		countdownTimer = ShieldCountdownTimer.GetComponent<ShieldCountdownTimer>();
	}
	
	void Start()
	{
		InitOrbsAndRadar();
		PositionOrbs();
	}

	private void InitOrbsAndRadar()
	{
		// Every orb starts hidden and is switched on one at a time by AddOrb.
		orbs = new GameObject[4] { Orb1GameObject, Orb2GameObject, Orb3GameObject, Orb4GameObject };
		for (int i = 0; i < orbs.Length; ++i)
		{
		    orbs[i].SetActive(false);
		}
		RadarGameObject.SetActive(false);
	    RadarGameObject.transform.rotation = Player.transform.rotation;
        RadarGameObject.transform.parent = transform;
        Radar = RadarGameObject.GetComponent<ShieldRadar>();
	}

	private void ElectrifyOrbs()
	{
		// After an orb is removed, the next tick spawns no effects.
		if (skip)
		{
			skip = false;
			return;
		}

		// Effects are spawned only on the active orbs, orbs[0] to orbs[_collisionsLeft - 1].
		for (int i = 0; i < _collisionsLeft; ++i)
		{
			GameObject go = orbs[i];
			var ballEffect = CFX_SpawnSystem.GetNextObject(ElectricityBallPrefab, true);
		    ballEffect.transform.position = go.transform.position;
		    ballEffect.transform.parent = go.transform;
		}
	}

	private void PositionOrbs()
	{
		Debug.Log("Position Orbs");
	    for (int i = 0; i < orbs.Length; ++i)
	    {
			GameObject orb = orbs[i];
			Debug.Log("Position Orbs orb : " + (orb != null));
			orb.transform.position = Vector3.zero;
			orb.transform.rotation = Quaternion.identity;
			Transform t = orb.transform;
		    t.parent = transform;
			Transform pt = Radar.gameObject.transform;
			Vector3 pos = pt.localPosition;
			// Each orb is offset by half the radar's scale, so a scale of (2,2,2) moves it one
			// unit up and one unit forward.
			pos.z += pt.localScale.z / 2;
			pos.y += pt.localScale.y / 2;
			t.localPosition = pos;
	    }
	}

	public GameObject Player
	{
		get
		{
			return transform.parent.gameObject;
		}
	}

	public bool Activate()
	{
		bool activationSucceeded = false;
	    // Succeeds only below full strength; a partly used shield is topped up to full strength,
	    // and a full one is refused.
	    if (CollisionsLeft < _shieldStrength)
	    {
			CollisionsLeft = _shieldStrength;
			playerStatistics.Current.ShieldsUsed++;
	        activationSucceeded = true;
	        audio.Play();
	    }
		return activationSucceeded;
	}
	
	public bool Deactivate()
	{
		bool deactivationSucceeded = false;
	    // Returns false when the shield is already empty.
	    if (HasCollisionsLeft())
	    {
	        CollisionsLeft = 0;
			deactivationSucceeded = true;
	    }
		return deactivationSucceeded;
	}
	
	public int Strength
	{
		get
		{
			return _shieldStrength;
		}
		set
		{
			// Values below one are ignored and the previous strength is kept.
			_shieldStrength = value >= DEFAULT_SHIELD_STRENGTH ? value : _shieldStrength;
		}
	}
	
	public int CollisionsLeft
	{
		get
		{
			return _collisionsLeft;
		}
		set
		{
		//Any changes (i.e. increments and decrements) should happen as gradually as possible to ensure all collision radars are added/removed since the collision radar controls collisions
			// Increment collisions until we reach the number specified
			while (_collisionsLeft < _shieldStrength && value > _collisionsLeft)
			{
				IncrementCollisionsLeft();
			}
			// Decrement collisions until we reach the number specified
			while (_collisionsLeft > MIN_COLLISIONS_LEFT && value < _collisionsLeft)
			{
				DecrementCollisionsLeft();
			}
			// Keep collision radars evenly distributed
			if (HasCollisionsLeft())
			{
				// Only redistributed while at least one collision remains, because the spacing
				// divides by the count.
				EvenlyDistributeOrbs();
			}
			else
			{
				// When the last collision is spent the countdown stops, so OnExpired does not fire
				// for an empty shield.
				if (countdownTimer.enabled)
				{
					countdownTimer.enabled = false;
				}
			}
		}
	}
	
	/**
	 * Increments the collisionsLeft field by one. This method ensures that there are never any more
	 * collisions left than the maximum number of orbs. Also, if there are currently no 
	 * collisions left, this method adds a collision radar before incrementing the field.
	 */
	private void IncrementCollisionsLeft()
	{
		// Capped at four to match the size of the orbs array.
		if (_collisionsLeft < MAX_COLLISIONS_LEFT)
		{
			// If there are currently no collisions, add a collision radar before incrementing
			if (!HasCollisionsLeft())
			{
				// The radar is added before the first orb because the radar is what handles
				// collisions.
				AddRadar();
			}
			
			AddOrb();
		}
	}
	
	/**
	 * Decrements the collisionsLeft field by one. This method ensures that there is never less than
	 * zero collisions left. Also, if there are no more collisions once this field is decremented,
	 * this method removes the collision radar as well.
	 */
	private void DecrementCollisionsLeft()
	{
		if (_collisionsLeft > MIN_COLLISIONS_LEFT)
		{
			_collisionsLeft--;
			// If there are no collisions left, remove the collision radar
			if (!HasCollisionsLeft())
			{
				// Removing the last collision hides every child, including the radar.
				DestroyRadarAndOrbs();
			}
			else
			{
				// The orb hidden is the highest remaining index, e.g. going from 3 to 2 hides
				// orbs[2].
				orbs[_collisionsLeft].SetActive(false);
				skip = true;
			}
		}
	}
	
	private void EvenlyDistributeOrbs()
	{
		Transform rt = Radar.gameObject.transform;
		// The angle we want to ensure the rotations line up correctly
		float angle = 360 / _collisionsLeft;
		Vector3 rot = orbs[0].transform.position;
		for (int i = 1; i < _collisionsLeft; ++i)
		{
			GameObject go = orbs[i];
			go.transform.position = rot;
			float ang = i * angle;
			go.transform.RotateAround(rt.position, rt.up, ang);
		}
	}
	
	public bool HasCollisionsLeft()
	{
		return _collisionsLeft > MIN_COLLISIONS_LEFT;
	}
	
	private void AddRadar()
	{
		Debug.Log("Add radar");
		Transform pt = Player.transform;
		Transform t = Radar.transform;
		t.transform.rotation = pt.rotation;
		t.parent = transform;
		
		Radar.gameObject.SetActive(true);
	}
	
	private void AddOrb()
	{
		Debug.Log("Add orb");
		//Cancel the electrify orbs invoke so that we don't get concurrent invokes
		CancelInvoke("ElectrifyOrbs");

		_collisionsLeft++;

		orbs[_collisionsLeft - 1].SetActive(true);
		
		//Start the electrification effect on orbs again so that new orb is not waiting to get electrified
		InvokeRepeating("ElectrifyOrbs", 0f, 1f);
	}
	
	private void DestroyRadarAndOrbs()
	{
	    // Children are deactivated rather than destroyed, so the radar and orbs can be shown again
	    // later.
	    foreach (Transform child in transform)
	    {
	        child.gameObject.SetActive(false);
	    }
	}
}
