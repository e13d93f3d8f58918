/*
 * Counts flower jumps: profile updates overwrite progress with the stored total, while each
 * in-game flower bounce adds its increment.
 */
using UnityEngine;

public class ILoveFlowers : BKAchievement
{
	public ILoveFlowers(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// total here is the profile's whole count, so progress is set to it, not added to.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// increaseOrSetValue holds the step for this bounce event.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Both handlers share a name; each registration binds the overload whose first parameter
	/// matches the enum.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.jumpedFlowersTotal, checkAchievement);
		GameStats.registerEvent(Stats.BOUNCES_FLOWER, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.jumpedFlowersTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.BOUNCES_FLOWER, checkAchievement);
	}
}
