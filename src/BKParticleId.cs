/// <summary>
/// Pooled particle kinds. ParticlePoolManager makes pools for 0..38 only, so every value stays below 39.
/// Bubbles and Bubbles2 are ParticleManager's normal and fast-fall bubbles; the rest of its templates
/// are named after its fields.
/// </summary>
public enum BKParticleId
{
	BananaSkinParticleNormal,
	Bubbles,
	Bubbles2,
	RockParticles,
	SmallrockParticles,
	WoodParticles,
	WaterSplash,
	WaterSplashSmall,
	Jellyfish,
	BreakGroundJungle,
	BreakGroundBeach,
	DeadPiranha,
	DeadPiranhaForward,
	DeadCrab,
	Thorns,
	TurtleShell,
	Shockwave,
	CaveEntranceRocks,
	Squid,
	HitParticle,
	PalmBananaParticle,
	LavaSplashSmall,
	LavaSplash,
	BananaShower
}
