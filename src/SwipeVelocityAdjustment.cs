/*
 * Drives the orbit velocity: Update subtracts a steady drag each frame, and vertical swipes add or
 * remove a step chosen from the swipe speed. Every change passes through SetClampedVelocity, which
 * holds the value between MIN_VELOCITY and MAX_VELOCITY.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwipeVelocityAdjustment : MonoBehaviour {
	#region local types
	private enum SwipeSpeed {
		VERY_SLOW, SLOW, MEDIUM, FAST, VERY_FAST
	}
	#endregion
	
	#region instance variables
	public GameObject Gestures;
	
	private SwipeGesture swipeGesture;
	private Orbit playerOrbit;
	private Dictionary<SwipeSpeed, float> velocityChangeMap;
	#endregion
    
	#region constants
	public const float MAX_VELOCITY = 200;
	public const float MIN_VELOCITY = 5;
    public const float PLAYER_VELOCITY_DRAG = 1.75f;
	#endregion
	
	#region Unity functions
	void Awake() {
		this.playerOrbit = gameObject.GetComponent<Orbit>();
	
		this.swipeGesture = Gestures.GetComponent<SwipeGesture>();
		this.swipeGesture.OnVerticalSwipeEnded += this.OnVerticalSwipeEnded;
		
		// Has an entry for every SwipeSpeed value, so the lookup in the swipe handler never
		// misses.
		velocityChangeMap = new Dictionary<SwipeSpeed, float>(5){
			{SwipeSpeed.VERY_SLOW, 1f},
			{SwipeSpeed.SLOW, 3f},
			{SwipeSpeed.MEDIUM, 5f},
			{SwipeSpeed.FAST, 8f},
			{SwipeSpeed.VERY_FAST, 10f},
		};
	}
	
	void Update() {
        // Drag is per second, about 0.058 per frame at 30 frames per second.
        SetClampedVelocity(playerOrbit.Velocity - PLAYER_VELOCITY_DRAG * Time.deltaTime);
	}
	
	#endregion
	
	#region private functions
	/// <summary>
	/// Sets the bounded velocity.
	/// </summary>
	/// <param name="newVelocity">New velocity.</param>
	private void SetClampedVelocity(float newVelocity) {
		// E.g. 250 becomes 200 and 4.2 becomes 5; values in between pass unchanged.
		if(newVelocity < MAX_VELOCITY) {
			newVelocity = newVelocity > MIN_VELOCITY ? newVelocity : MIN_VELOCITY;
		} else {
			newVelocity = MAX_VELOCITY;
		}
		
		playerOrbit.Velocity =  newVelocity;
	}
	#endregion
	
	#region event handlers
	public void OnVerticalSwipeEnded(float magnitude, float speed, float duration) {
		if(this.enabled) {			
			SwipeSpeed swipeSpeed = CalculateSwipeSpeed(speed);
			float velocityChange = velocityChangeMap[swipeSpeed];
			
			// Downward swipes, with negative y travel, speed up and upward swipes slow down; e.g.
			// speed 3000 maps to MEDIUM, so a downward swipe takes 30 to 35.
			bool isSwipeDown = magnitude < 0;

			if(isSwipeDown) {
				SetClampedVelocity(playerOrbit.Velocity + velocityChange);
			} else {
				SetClampedVelocity(playerOrbit.Velocity - velocityChange);				
			}
		}
	}
	
	private SwipeSpeed CalculateSwipeSpeed(float speed) {
		SwipeSpeed swipeSpeed;
		// An infinite or NaN speed fails every comparison and maps to VERY_FAST.
		if(speed < 1000.0f) {
			swipeSpeed = SwipeSpeed.VERY_SLOW;
		} else if(speed < 2000.0f) {
			swipeSpeed = SwipeSpeed.SLOW;
		} else if(speed < 5000.0f) {
			swipeSpeed = SwipeSpeed.MEDIUM;
		} else if(speed < 7000.0f) {
			swipeSpeed = SwipeSpeed.FAST;
		} else {
			swipeSpeed = SwipeSpeed.VERY_FAST;
		}
		return swipeSpeed;
	}
	#endregion
}
