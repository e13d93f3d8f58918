/*
 * Tracks deaths by beach coconut from the stored profile total and from live game stats, feeding
 * both into the same achievement progress.
 */
using UnityEngine;

public class GetHitByCoconutsBeach : BKAchievement
{
	public GetHitByCoconutsBeach(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// The profile total replaces the current progress value.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Each death stat adds its increase amount rather than the running total.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Subscribe and unsubscribe in matching pairs so no handler is left attached.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.coconutDeathsTotal, checkAchievement);
		GameStats.registerEvent(Stats.DEATH_BY_BEACH_COCONUT, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.coconutDeathsTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.DEATH_BY_BEACH_COCONUT, checkAchievement);
	}
}
