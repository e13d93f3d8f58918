/*
 * Counts rainbow bananas grabbed underwater, combining the profile's stored count with the live
 * grab stats of the current run.
 */
using UnityEngine;

public class RainbowReef : BKAchievement
{
	public RainbowReef(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Uses the profile total as the new progress value.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds only the increment carried by this underwater grab.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Any key changed here must be changed in unregisterEvents too.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.underwaterRainbowBanana, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_RAINBOW_BANANAS_UNDERWATER, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.underwaterRainbowBanana, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_RAINBOW_BANANAS_UNDERWATER, checkAchievement);
	}
}
