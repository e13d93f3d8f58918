/*
 * Counts bananas pulled in by the magnet: the profile total sets progress, and each magnet grab
 * stat adds to it as it happens.
 */
using UnityEngine;

public class Magneto : BKAchievement
{
	public Magneto(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Replaces progress with the saved profile total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the grab's increase amount to progress.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// The two checkAchievement overloads are told apart by their first parameter's enum type.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.magnetBananasTotal, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_BANANAS_MAGNET, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.magnetBananasTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_BANANAS_MAGNET, checkAchievement);
	}
}
