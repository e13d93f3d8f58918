/*
 * Counts boar rides: the profile's ride total sets progress and each hog grab stat adds to it.
 */
using UnityEngine;

public class Rodeo : BKAchievement
{
	public Rodeo(string outerID, int referenceValue) : base (outerID, referenceValue){}
	
	/// <summary>
	/// Sets progress to the stored ride total.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}
	
	/// <summary>
	/// Adds the increment from the hog grab event.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}
	
	/// <summary>
	/// Each key binds the overload whose parameter type matches it.
	/// </summary>
	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.timesRodeBoar, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_HOGS, checkAchievement);
	}
	
	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.timesRodeBoar, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_HOGS, checkAchievement);
	}
}
