/*
 * Mirrors the profile's treasure power-up value into achievement progress; it listens to no game
 * stats.
 */
using UnityEngine;

public class GoldenGround : BKAchievement
{
	public GoldenGround(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Progress is set to the value each time this profile event fires, not added to.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.treasurePowerup, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.treasurePowerup, checkAchievement);
	}
}
