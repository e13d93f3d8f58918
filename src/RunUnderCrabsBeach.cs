/*
 * Counts crabs passed beneath while they jump, from the profile's saved total and from the stat
 * raised for each crab avoided that way.
 */
using UnityEngine;

public class RunUnderCrabsBeach : BKAchievement
{
	public RunUnderCrabsBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Profile updates set progress to the whole total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Each avoid event adds its step.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// These two keys are removed again in unregisterEvents.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.downPassedCrabsTotal, checkAchievement);
		GameStats.registerEvent(Stats.AVOIDED_BELLOW_JUMP_CRAB, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.downPassedCrabsTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.AVOIDED_BELLOW_JUMP_CRAB, checkAchievement);
	}
}
