public struct BombLevel
{
	public BombLevel(int levelNumber, float radius) : this()
	{
		LevelNumber = levelNumber;
		Radius = radius;
	}

	public int LevelNumber { get; private set; }
	// Blast radius in world units, measured from the player.
	public float Radius { get; private set; }
}
