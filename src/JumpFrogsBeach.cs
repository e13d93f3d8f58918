/*
 * Counts frog bounces, with progress set from the profile's stored total and raised by each bounce
 * stat during play.
 */
using UnityEngine;

public class JumpFrogsBeach : BKAchievement
{
	public JumpFrogsBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Progress becomes the profile total outright.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Each frog bounce adds its increase amount.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Must be mirrored by unregisterEvents with the same keys and handlers.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.jumpedFrogsTotal, checkAchievement);
		GameStats.registerEvent(Stats.BOUNCES_FROG, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.jumpedFrogsTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.BOUNCES_FROG, checkAchievement);
	}
}
