/*
 * Tracks bird rides for one achievement. The profile's timesRodeToucan total replaces the counter,
 * and each GRABBED_BIRDS stat event adds its increment, so an increment of 2 moves a counter of 5
 * to 7. Both sources are subscribed together.
 */
using UnityEngine;

public class FreeAsABird : BKAchievement
{
	
	public FreeAsABird (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent(ProfileData.timesRodeToucan, this.checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_BIRDS, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent(ProfileData.timesRodeToucan, this.checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_BIRDS, this.checkAchievement);
	}
}
