/// <summary>
/// Pooled particle kinds. ParticlePoolManager makes pools for 0..38 only, so every value stays below 39.
/// </summary>
public enum BKParticleId
{
	BananaSkinParticleNormal,
	Bubbles,
	Bubbles2
}
