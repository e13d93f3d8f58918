/*
 * Counts snakes grabbed, with progress set from the profile's snake total and raised by each snake
 * grab stat.
 */
using UnityEngine;

public class RideSnakesBeach : BKAchievement
{
	public RideSnakesBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Overwrites progress with the saved total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the grab's increase amount.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// unregisterEvents removes both of these pairs using the same keys.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.totalSnakes, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_SNAKES, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.totalSnakes, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_SNAKES, checkAchievement);
	}
}
