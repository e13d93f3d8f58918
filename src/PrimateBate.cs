/*
 * Counts piranha bites: the profile's bite total sets progress and each piranha collision stat
 * adds to it.
 */
using UnityEngine;

public class PrimateBate : BKAchievement
{
	public PrimateBate(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Replaces progress with the stored bite total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the increment from the collision event.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Both subscriptions must be undone by unregisterEvents, which names the same keys.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.piranhaBite, checkAchievement);
		GameStats.registerEvent(Stats.COLLISION_WITH_PIRANA, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.piranhaBite, checkAchievement);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_PIRANA, checkAchievement);
	}
}
