/*
 * Counts streams taken, setting progress from the profile's stream count and adding each stream
 * grab reported by game stats.
 */
using UnityEngine;

public class SparklingWater : BKAchievement
{
	public SparklingWater(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Sets progress to the stored count.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the grab's increment.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Both keys are unsubscribed again in unregisterEvents.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.streamsTaken, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_STREAMS, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.streamsTaken, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_STREAMS, checkAchievement);
	}
}
