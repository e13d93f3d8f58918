/*
 * Tracks distance covered with scuba gear, setting progress from the profile figure and adding the
 * distance steps reported during play.
 */
using UnityEngine;

public class ScubaDiver : BKAchievement
{
	public ScubaDiver(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Replaces progress with the profile's stored distance.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the distance step from this stat event.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Registers one profile key and one stat key, undone in matching order.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.distanceWithScuba, checkAchievement);
		GameStats.registerEvent(Stats.DISTANCE_WITH_SCUBA, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.distanceWithScuba, checkAchievement);
		GameStats.unregisterEvent(Stats.DISTANCE_WITH_SCUBA, checkAchievement);
	}
}
