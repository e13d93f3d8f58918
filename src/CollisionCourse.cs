/*
 * Measures slow-barrel hits for one achievement. The barrelTotal profile value overwrites the
 * counter, and each COLLISION_WITH_SLOWBARREL stat event adds its increment. Both handlers share
 * the name checkAchievement; the overload is chosen by whether the key is ProfileData or Stats.
 */
using UnityEngine;

public class CollisionCourse : BKAchievement
{
	
	public CollisionCourse (string outerID, int referenceValue) : base (outerID, referenceValue)
	{
	}
	
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}
	
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	public override void registerEvents() {
		ProfileManager.registerEvent( ProfileData.barrelTotal, this.checkAchievement);
		GameStats.registerEvent( Stats.COLLISION_WITH_SLOWBARREL, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.barrelTotal, this.checkAchievement);
		GameStats.unregisterEvent( Stats.COLLISION_WITH_SLOWBARREL, this.checkAchievement);
	}
}
