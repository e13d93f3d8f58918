/*
 * Follows crabs passed over by jumping, using the profile's saved total and the game stat raised
 * each time a crab is jumped over.
 */
using UnityEngine;

public class JumpCrabsBeach : BKAchievement
{
	public JumpCrabsBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Overwrites progress with the saved total from the profile.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the per-event step so progress grows during a run.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// The same handler name resolves to two overloads by argument type.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.upPassedCrabsTotal, checkAchievement);
		GameStats.registerEvent(Stats.AVOIDED_OVER_JUMP_CRAB, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.upPassedCrabsTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.AVOIDED_OVER_JUMP_CRAB, checkAchievement);
	}
}
