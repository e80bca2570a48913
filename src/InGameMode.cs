/*
 * Runs a round of play. Enabling the mode clears old asteroids. Once any attached ad-setup hook
 * calls back, it starts timed asteroid and power-up token spawning, enables the player, goal and
 * siren scripts, turns on player collisions and switches to the in-game camera. Disabling undoes
 * all of this and removes spawned asteroids and tokens.
 */
using UnityEngine;
using System;

public class InGameMode : GameMode {
	private const string GENERATE_ASTEROID_FUNCTION_NAME = "GenerateAsteroid";
	private const float GENERATE_ASTEROID_INTERVAL = 5.5f;
	private const float GENERATE_ASTEROID_INITIAL_DELAY = 3.75f;

	private const string GENERATE_POWER_UP_TOKEN_FUNCTION_NAME = "GeneratePowerUpToken";
	private const float GENERATE_POWER_UP_TOKEN_MIN_INTERVAL = 10;
	private const float GENERATE_POWER_UP_TOKEN_MAX_INTERVAL = 60;

	public GameObject Siren;
	public GameObject Goal;

	MonoBehaviour PlayerControls;
	MonoBehaviour PlayerHealth;
	MonoBehaviour PlayerScore;
	MonoBehaviour PlayerOrbit;
	MonoBehaviour GoalCollision;
	MonoBehaviour Swipe2;
	MonoBehaviour SwipeVelocityAdjustment;
	MonoBehaviour SirenFocusOnTarget;

	MonoBehaviour[] MonoBehaviours;

	protected PowerUpTokenGenerator PowerUpTokenGenerator;

	Rigidbody PlayerRigidbody;
    Collider PlayerCollider;

	public delegate void AwaitAdSetupToCompleteDelegate(Action callback);
	public event AwaitAdSetupToCompleteDelegate OnAwaitAdSetupToComplete;
	/// <summary>
	/// Counts disables; a deferred callback runs AfterAdSetup only if no disable has happened since
	/// its enable captured the value.
	/// </summary>
	private int adSetupRequest;

	protected override void Awake() {
		base.Awake();
		PowerUpTokenGenerator = gameObject.GetComponent<PowerUpTokenGenerator>();
		SirenFocusOnTarget = Siren.GetComponent("FocusOnTarget") as MonoBehaviour;
		GoalCollision = Goal.GetComponent("GoalCollision") as MonoBehaviour;
		Swipe2 = Player.GetComponent<Swipe2>();
		PlayerControls = Player.GetComponent("PlayerControls") as MonoBehaviour;
		PlayerHealth = Player.GetComponent("PlayerHealth") as MonoBehaviour;
		PlayerScore = Player.GetComponent("PlayerScore") as MonoBehaviour;
		PlayerOrbit = Player.GetComponent<Orbit>();
		SwipeVelocityAdjustment = Player.GetComponent<SwipeVelocityAdjustment>();
		MonoBehaviours = new MonoBehaviour[] { GoalCollision, PlayerControls, Swipe2, SwipeVelocityAdjustment, PlayerHealth, PlayerScore, PlayerOrbit, SirenFocusOnTarget };

		PlayerRigidbody = Player.rigidbody;
        PlayerCollider = Player.collider;

		// The player keeps collisions off until a round begins.
		PlayerRigidbody.detectCollisions = false;
        PlayerCollider.enabled = false;
	}

	protected override void OnEnable() {
		AsteroidGenerator.KillAll();

		// Cancelling first keeps a re-enable from stacking a second set of timers on any still
		// pending.
		CancelInvoke(GENERATE_ASTEROID_FUNCTION_NAME);
		CancelInvoke(GENERATE_POWER_UP_TOKEN_FUNCTION_NAME);

		// If an ad hook is attached, gameplay waits until it calls back; without one it starts at
		// once. A callback left over from before a disable starts nothing.
		if (OnAwaitAdSetupToComplete != null) {
			int request = adSetupRequest;
			OnAwaitAdSetupToComplete(() => { if (request == adSetupRequest) AfterAdSetup(); });
		} else {
			AfterAdSetup();
		}
	}

	private void AfterAdSetup() {
		InvokeRepeating(GENERATE_ASTEROID_FUNCTION_NAME, GENERATE_ASTEROID_INITIAL_DELAY, GENERATE_ASTEROID_INTERVAL);
		InvokeRandomly(GENERATE_POWER_UP_TOKEN_FUNCTION_NAME, GENERATE_POWER_UP_TOKEN_MIN_INTERVAL, GENERATE_POWER_UP_TOKEN_MAX_INTERVAL);
		TryEnable(MonoBehaviours);
		PlayerRigidbody.detectCollisions = true;
        PlayerCollider.enabled = true;

		Cameras.Activate("InGameCamera");

		// The base enable, and so OnModeEnable, fires only once gameplay has started, not when the
		// component is enabled.
		base.OnEnable();
	}

	protected override void OnDisable() {
		adSetupRequest++;
		CancelInvoke(GENERATE_ASTEROID_FUNCTION_NAME);
		CancelInvoke(GENERATE_POWER_UP_TOKEN_FUNCTION_NAME);
		TryDisable(MonoBehaviours);
		PlayerRigidbody.detectCollisions = false;
        PlayerCollider.enabled = false;
		AsteroidGenerator.KillAll();
		PowerUpTokenGenerator.KillAll();
		base.OnDisable();
	}

	void GenerateAsteroid() {
		if (Time.timeScale > 0) {
			AsteroidGenerator.Generate();
		}
	}

	void GeneratePowerUpToken() {
		PowerUpTokenGenerator.Generate();
		// Each token schedules the next one at a fresh random delay between 10 and 60 seconds, so
		// the gaps between tokens vary.
		InvokeRandomly(GENERATE_POWER_UP_TOKEN_FUNCTION_NAME, GENERATE_POWER_UP_TOKEN_MIN_INTERVAL, GENERATE_POWER_UP_TOKEN_MAX_INTERVAL);
	}

	void InvokeRandomly(string functionName, float lowerBound, float upperBound) {
		// Unity's float Random.Range can return either bound, so the delay lies in [lowerBound,
		// upperBound].
		Invoke(functionName, UnityEngine.Random.Range(lowerBound, upperBound));
	}
}
