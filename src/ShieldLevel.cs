/// <summary>
/// Shield level row: number, strength, and duration in seconds; NO_TIME_LIMIT (-1), the default,
/// means no countdown.
/// </summary>
public struct ShieldLevel
{
	public ShieldLevel(int levelNumber, int strength, float duration = NO_TIME_LIMIT) : this()
    {
        LevelNumber = levelNumber;
        Strength = strength;
        Duration = duration;
    }

    public int LevelNumber { get; private set; }
    public int Strength { get; private set; }
    public float Duration { get; private set; }
    public const float NO_TIME_LIMIT = -1f;
}
