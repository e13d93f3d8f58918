/*
 * Counts beach castles sunk, using the profile's stored total and each castle collision stat
 * raised during a run.
 */
using UnityEngine;

public class SinkCastlesBeach2 : BKAchievement
{
	public SinkCastlesBeach2(string outerID, int referenceValue) : base (outerID, referenceValue){}

	/// <summary>
	/// The profile total is written over current progress.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}

	/// <summary>
	/// Adds the increment from this castle collision.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	/// <summary>
	/// Overload choice follows the key's enum type: ProfileData or Stats.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.sinkedCastlesTotal, checkAchievement);
		GameStats.registerEvent(Stats.COLLISION_WITH_BEACH_CASTLE, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.sinkedCastlesTotal, checkAchievement);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_BEACH_CASTLE, checkAchievement);
	}
}
