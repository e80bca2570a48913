using UnityEngine;

/// <summary>
/// The haul not yet banked; Bank moves it, whole or in part, into Banked.
/// </summary>
public class BankableScoreCounter : ScoreCounter, IBankableCounter
{
	private readonly ScoreCounter banked = new ScoreCounter();

	public ICounter Banked
	{
		get { return banked; }
	}

	// Value here is the whole points of the haul, so a fraction stays behind.
	public void Bank()
	{
		Bank(Value);
	}

	public void Bank(float amount)
	{
		amount = Mathf.Min(amount, Value);
		Subtract(amount);
		banked.Add(amount);
	}

	public override void Reset()
	{
		base.Reset();
		banked.Reset();
	}
}
