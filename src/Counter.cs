using UnityEngine;

/// <summary>
/// A float held between Min() and Max(); Reset returns it to the value it started at.
/// </summary>
public abstract class Counter : ICounter
{
	private float value;
	private float initialValue;

	protected Counter()
	{
		initialValue = value = Min();
	}

	protected Counter(float initialValue)
	{
		Value = initialValue;
		this.initialValue = value;
	}

	public abstract float Min();
	public abstract float Max();

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp(value, Min(), Max()); }
	}

	public virtual void Reset()
	{
		Value = initialValue;
	}

	public void Add(float amount)
	{
		Value += amount;
	}

	public void Subtract(float amount)
	{
		Value -= amount;
	}
}
