/*
 * Keeps glide-distance progress in step from two sources: the saved profile total and live in-game
 * glide stats.
 */
using UnityEngine;

public class GentleBreeze : BKAchievement
{
	public GentleBreeze(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Profile events carry the running total, so progress is set to it outright.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Stat events carry a per-event amount in increaseOrSetValue, which is added to current
	/// progress.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Both handlers share a name, and each registration binds the overload whose first parameter
	/// matches the key's enum type.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.glidedDistanceTotal, checkAchievement);
		GameStats.registerEvent(Stats.DISTANCE_GLIDE, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.glidedDistanceTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.DISTANCE_GLIDE, checkAchievement);
	}
}
