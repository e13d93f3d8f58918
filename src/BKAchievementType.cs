/// <summary>
/// Lists the two achievement kinds, UNLOCKABLE and INCREMENTABLE.
/// </summary>
public enum BKAchievementType
{
	UNLOCKABLE,
	INCREMENTABLE
}
