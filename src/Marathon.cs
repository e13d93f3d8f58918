/*
 * Tracks total distance run, setting progress from the profile's distance total and adding each
 * distance step reported by game stats.
 */
using UnityEngine;

public class Marathon : BKAchievement
{
	public Marathon(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Sets progress to the profile's running distance.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the distance step carried by this stat event.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// unregisterEvents drops both subscriptions again.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.distanceTotal, checkAchievement);
		GameStats.registerEvent(Stats.DISTANCE, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.distanceTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.DISTANCE, checkAchievement);
	}
}
