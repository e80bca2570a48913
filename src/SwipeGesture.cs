using UnityEngine;

/* NOTE: all swiping is confined to "Began" and "Ended" states.  Mostly because fast swipes generate "Ended" only - no "Moved" state.
 * 		 By writing our code agains "end" states - we can avoid buggy input for "really fast" swipes.
 * 
 * Function: Fires swipe callbacks based on touch input
 * Tweaking notes: to tweak swipe-length - change MIN_X_MAGNITUDE, MIN_Y_MAGNITUDE
 * */
public class SwipeGesture : MonoBehaviour {
	public enum Direction { UPWARD, DOWNWARD }
	
	public delegate void OnSwipeBeganDelegate(Touch latestTouch);
	public delegate void OnSwipeDelegate(float speed, float angle, Direction direction, float duration);
	public delegate void OnSwipeMovedDelegate(Touch latestTouch);
	/// <summary>
	/// magnitude is the signed displacement along the swipe axis, so its sign gives direction.
	/// </summary>
	public delegate void SwipeDelegate(float magnitude, float speed, float duration);

	#region member variables
	const float MIN_Y_MAGNITUDE = 5.0f;
	const float MIN_X_MAGNITUDE = 5.0f;
	
	
    public event OnSwipeDelegate OnSwipe;
    public event OnSwipeBeganDelegate OnSwipeBegan;
    public event SwipeDelegate OnHorizontalSwipeEnded;
	public event SwipeDelegate OnVerticalSwipeEnded;
	
	private Vector2 startPosition;
	private float startTime;
	
	private float lastMoveSampleTime;
	#endregion
	
	#region public private functions
	/// <summary>
	/// Determines whether the swipe was horizontal or vertical, and fires the associated callback
	/// </summary>
	/// <param name="vector">2D vector representing the swipe deltaPosition - what we get from Touch()</param>
	/// <param name="duration">duration of the swipe - e.g. for a eventPhase == Ended, this would be startEventTime - endEventTime OR the difference in time from the last touchEvent and the beginning </param>
	private void InterpretSwipeVector(Vector2 vector, float duration, SwipeDelegate horizontalCallback = null, SwipeDelegate verticalCallback = null) {
		// No minimum length here, unlike InterpretSwipe; ties go horizontal. Zero duration gives
		// infinity or NaN speed, not an exception.
		float xDir = vector.x;
		float xMagnitude = Mathf.Abs(xDir);
		float yDir = vector.y;
		float yMagnitude = Mathf.Abs(yDir);
		
		if(xMagnitude >= yMagnitude) {
			if(horizontalCallback != null) {
				float speed = xMagnitude/duration;
				horizontalCallback(xDir, speed, duration);
			}
		}
		else {
			if(verticalCallback != null) {
				float speed = yMagnitude/duration;
				verticalCallback(yDir, speed, duration);
			}
		}
	}
	
	/// <summary>
	/// Determines if this is a horizontal or vertical swipe, based on points touch points at startTime, endTime
	/// </summary>
	/// <param name="touchIndex">Touch index - which touch do we want to use? Usually only zero - which is the only one for this game</param>
	/// <param name="startTime">Start time</param>
	/// <param name="endTime">End time</param>
	/// <param name="horizontalCallback">Horizontal callback: fired on horizontal swipes</param>
	/// <param name="verticalCallback">Vertical callback: fired on vertical swipes</param>
	private void InterpretSwipe(int touchIndex, float startTime, float endTime, SwipeDelegate horizontalCallback = null, SwipeDelegate verticalCallback = null) {
		Touch touch = Input.GetTouch(touchIndex);
		Vector2 endPosition = touch.position;
		
		float duration = endTime - startTime; 

		// Displacement is measured from startPosition recorded at Began.
		float xDir = endPosition.x - startPosition.x;
		float xMagnitude = Mathf.Abs(xDir);
		
		float yDir = endPosition.y - startPosition.y;
		float yMagnitude = Mathf.Abs(yDir);
		
		// Ties go horizontal, and only the dominant axis is tested: (4, 3) is horizontal but under
		// 5 pixels, so nothing fires.
		if(xMagnitude >= yMagnitude) {
			if(xMagnitude >= MIN_X_MAGNITUDE && horizontalCallback != null) {
				float speed = xMagnitude/duration;
				horizontalCallback(xDir, speed, duration);
			}
		}
		else {
			if(yMagnitude >= MIN_Y_MAGNITUDE && verticalCallback != null) {
				float speed = yMagnitude/duration;
				verticalCallback(yDir, speed, duration);
			}
		}
	}

	#endregion
	
	#region Unity callbacks
	void Update() {
		if(Input.touchCount > 0) {
			// Only the last touch in the list is tracked.
			Touch touch = Input.GetTouch(Input.touchCount - 1);
			TouchPhase phase = touch.phase;
			
			switch(phase) {
				case TouchPhase.Began:
					this.startPosition = touch.position;
					this.startTime = Time.time;
					
					if(OnSwipeBegan != null)
						OnSwipeBegan(touch);
				break;
				
				case TouchPhase.Ended:
					// Ended fires only the vertical callback, speed being total distance over
					// whole touch time.
					InterpretSwipe(Input.touchCount - 1, startTime, Time.time, null, OnVerticalSwipeEnded);
				break;

				case TouchPhase.Moved:
					// Horizontal events come from every Moved frame, each with that frame's delta,
					// so one drag yields many small events.
					InterpretSwipeVector(touch.deltaPosition, Time.deltaTime, OnHorizontalSwipeEnded);
				break;
			}
		}
	}
	#endregion
}
