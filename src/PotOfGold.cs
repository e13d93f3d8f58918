/*
 * Counts rainbow bananas eaten, using the saved profile total and each grab stat raised during a
 * run.
 */
using UnityEngine;

public class PotOfGold : BKAchievement
{
	public PotOfGold(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// Progress is overwritten by the stored total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Each grab adds its increment instead of a total.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Overload resolution binds each handler to the matching event kind, profile or stat.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.rainbowBananaEatenTotal, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_RAINBOW_BANANAS, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.rainbowBananaEatenTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_RAINBOW_BANANAS, checkAchievement);
	}
}
