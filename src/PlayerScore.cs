using UnityEngine;

/// <summary>
/// Mines points as the player moves; the haul is lost at the lowest speed and counts once banked.
/// </summary>
public class PlayerScore : MonoBehaviour
{
	public const float POINTS_PER_DEGREE = 100f;

	public GameObject GameEngine;
	public GUIText BankedText;
	public GUIText NotYetBankedText;

	public IBankableCounter Score { get; private set; }
	private Orbit orbit;

	void Awake()
	{
		Score = new BankableScoreCounter();
		orbit = GetComponent<Orbit>();
		(GameEngine.GetComponent("InGameMode") as GameMode).OnModeEnable += Score.Reset;
	}

	void Update()
	{
		if (orbit.Velocity <= SwipeVelocityAdjustment.MIN_VELOCITY)
		{
			Score.Value = 0;
		}
		else
		{
			Score.Add(POINTS_PER_DEGREE * orbit.Velocity * Time.deltaTime);
		}
		BankedText.text = (int) Score.Banked.Value + "";
		NotYetBankedText.text = (int) Score.Value + "";
	}
}
