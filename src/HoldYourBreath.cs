/*
 * Measures underwater distance, taking the saved profile figure as the value to set and adding
 * distance as game stats report it.
 */
using UnityEngine;

public class HoldYourBreath : BKAchievement
{
	public HoldYourBreath(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Sets progress straight from the profile's stored total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds only the increment carried by the stat event, not its total.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// unregisterEvents removes these same two pairs.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.underwaterDistance, checkAchievement);
		GameStats.registerEvent(Stats.DISTANCE_UNDERWATER, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.underwaterDistance, checkAchievement);
		GameStats.unregisterEvent(Stats.DISTANCE_UNDERWATER, checkAchievement);
	}
}
