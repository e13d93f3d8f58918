/*
 * Counts double-banana uses for one achievement. A USED_DOUBLE_BANANA stat event adds its
 * increment, while a doubleBananaUsed profile change sets the counter to the stored total. Stat
 * and profile subscriptions are registered and unregistered in matching order.
 */
using UnityEngine;

public class DoubleCalories : BKAchievement
{
	
	public DoubleCalories (string outerID, int referenceValue) : base (outerID, referenceValue)
	{
	}
	
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}
	
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}
	
	public override void registerEvents() {
		GameStats.registerEvent(Stats.USED_DOUBLE_BANANA, this.checkAchievement);
		ProfileManager.registerEvent(ProfileData.doubleBananaUsed, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		GameStats.unregisterEvent(Stats.USED_DOUBLE_BANANA, this.checkAchievement);
		ProfileManager.unregisterEvent(ProfileData.doubleBananaUsed, this.checkAchievement);
	}
}
