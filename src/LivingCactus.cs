/*
 * Counts blowfish collisions, with progress set from the profile's blowfish hit total and raised
 * by each collision stat during play.
 */
using UnityEngine;

public class LivingCactus : BKAchievement
{
	public LivingCactus(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// The stored total replaces current progress.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds this collision's increment, not a total.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Registers one profile key and one stat key, both removed again in unregisterEvents.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.blowfishHit, checkAchievement);
		GameStats.registerEvent(Stats.COLLISION_WITH_BLOWFISH, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.blowfishHit, checkAchievement);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_BLOWFISH, checkAchievement);
	}
}
