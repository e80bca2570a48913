/*
 * Turns horizontal swipes, and arrow keys in debug builds, into a turn of the parent about its own
 * up axis, spread over ten frames: input sets the per-frame increment and resets the slice index,
 * and Update applies one slice per frame until the index reaches the slice count.
 */
using UnityEngine;

public class Swipe2 : MonoBehaviour {
    private static float MAGNITUDE_SENSITIVITY_SCALAR = 16.0f;

    public float rotateSpeed = 100.0f;
    public GameObject Gestures;
    private SwipeGesture swipeGesture;
    private float rotationSliceCount = 10.0f;
    private PlanetaryBeing planetaryBeing;
    private Orbit playerOrbit;
    private float increment;
    /// <summary>
    /// Starts at the slice count, so nothing turns before input.
    /// </summary>
    private float index = 10;

	// Use this for initialization
	void Awake ()
	{
	    playerOrbit = this.gameObject.GetComponent<Orbit>();
        planetaryBeing = this.gameObject.GetComponent<PlanetaryBeing>();
	    swipeGesture = Gestures.GetComponent<SwipeGesture>();
        swipeGesture.OnHorizontalSwipeEnded += OnHorizontalSwipe;
	}

    /* slices the "rotate distance" based on "slice count"
     */ 
    void Update()
    {
        if (index < rotationSliceCount)
        {
            transform.parent.RotateAround(transform.parent.position, transform.parent.up, increment);
            playerOrbit.planetaryGravity.UpdateCrossProduct();
            index++;
        }
        
        if(Debug.isDebugBuild) {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                increment = -(10.0f / rotationSliceCount);
                // Held keys reset the index every frame, so rotation continues at one degree per
                // frame and runs ten more frames after release.
                index = 0;
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                increment = 10.0f / rotationSliceCount;
                index = 0;
            }


            if (Input.GetKey(KeyCode.UpArrow) && playerOrbit.Velocity < SwipeVelocityAdjustment.MAX_VELOCITY)
            {
                playerOrbit.Velocity++;
            }
        }
    }

    // Reset velocity to its starting value when this script is enabled
    void OnEnable()
    {
        playerOrbit.Velocity = 30;
    }

    #region event handlers
    /// <summary>
    /// Handles the horizontal swipe event.
    /// </summary>
    /// <param name="magnitude">Magnitude.</param>
    /// <param name="speed">Speed.</param>
    /// <param name="duration">Duration.</param>
    public void OnHorizontalSwipe(float magnitude, float speed, float duration) {
        // Subscribed even while disabled, so this check stops a disabled script from rotating.
        if (this.enabled) {
            float modifiedMagnitude = magnitude * MAGNITUDE_SENSITIVITY_SCALAR;
            // E.g. a magnitude of 30 becomes 480, turning 48 degrees per frame for ten frames; a
            // negative magnitude turns the other way.
            increment = modifiedMagnitude / rotationSliceCount;
            index = 0;
        }
    }
    #endregion  // event handlers
}
