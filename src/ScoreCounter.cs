using UnityEngine;

/// <summary>
/// Score bounded to 0 through int.MaxValue; Min and Max return these as float.
/// </summary>
public class ScoreCounter : Counter {
	private static int MAX_SCORE = int.MaxValue;
	private static int MIN_SCORE = 0;
	
	public ScoreCounter() : base() {}

	/// <summary>
	/// Initializes a new instance of the <see cref="ScoreCounter"/> class.
	/// </summary>
	/// <param name="initialValue">Initial score</param>
	public ScoreCounter(int initialValue) : base(initialValue) {}
	
	/// <returns>The minimum possible score.</returns>
	public override float Min() {
		return MIN_SCORE;
	}
	
	/// <returns>The maximum possible score.</returns>
	public override float Max() {
		return MAX_SCORE;
	}
	
	/// <returns>The score.</returns>
	/// <value>The score.</value>
	public float Value {
		get {
			// This hides rather than overrides base.Value, and truncates toward zero, so 12.7
			// reads as 12 here.
			return (int) base.Value;
		}
	}
}
