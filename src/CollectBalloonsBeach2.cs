/*
 * Follows balloon pickups for one achievement. When the profile's totalBalloons changes, the
 * counter is set to that total; when a COLLISION_WITH_BALLOON stat fires, only the increment is
 * added. Example: an increment of 1 raises a counter of 9 to 10.
 */
using UnityEngine;

public class CollectBalloonsBeach2 : BKAchievement
{
	
	public CollectBalloonsBeach2 (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent(ProfileData.totalBalloons, this.checkAchievement);
		GameStats.registerEvent(Stats.COLLISION_WITH_BALLOON, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent(ProfileData.totalBalloons, this.checkAchievement);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_BALLOON, this.checkAchievement);
	}

}
