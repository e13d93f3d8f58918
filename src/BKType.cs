/// <summary>
/// Explosion kinds for ParticleManager.Explosion.
/// </summary>
public enum BKType
{
	PIG_ROCK,
	MINE_TRAIL
}
