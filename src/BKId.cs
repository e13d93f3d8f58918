/// <summary>
/// Pooled object kinds. PoolManager makes one pool for each value below BK_ID_SIZE, so BK_ID_SIZE is last.
/// </summary>
public enum BKId
{
	BANANA_SCORE,
	BANANA_SPAWN,
	PLATFORM_BREAKABLE,
	PLATFORM_BREAKABLE_FLOOR,
	CANOPY_ROPE,
	CANOPY_POLE_VISUAL,
	BEACH_FROG,
	BEACH_ROCKET,
	PIRANHA_TOUCAN,
	HOG,
	SNAKE,
	TOUCAN,
	TURTLE,
	BK_ID_SIZE
}
