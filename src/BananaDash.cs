/*
 * Keeps one achievement counter in step with dash banana grabs. The profile's bananaDash total
 * replaces the counter outright, whereas each GRABBED_BANANAS_DASH stat event adds its increment.
 * Both subscriptions are added in registerEvents and removed in unregisterEvents as a pair.
 */
using UnityEngine;

public class BananaDash : BKAchievement
{
	
	public BananaDash (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent( ProfileData.bananaDash, this.checkAchievement );
		GameStats.registerEvent(Stats.GRABBED_BANANAS_DASH, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.bananaDash, this.checkAchievement );
		GameStats.unregisterEvent(Stats.GRABBED_BANANAS_DASH, this.checkAchievement);
	}
}
