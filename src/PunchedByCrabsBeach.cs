/*
 * Counts crab collisions, taking the profile's crab total as the set value and adding each
 * collision stat as it is raised.
 */
using UnityEngine;

public class PunchedByCrabsBeach : BKAchievement
{
	public PunchedByCrabsBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Progress is set, not added, from the profile total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the per-collision increment.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// The handler name resolves to the ProfileData or Stats overload by the key's type.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.crabsTotal, checkAchievement);
		GameStats.registerEvent(Stats.COLLISION_WITH_CRABS, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.crabsTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_CRABS, checkAchievement);
	}
}
