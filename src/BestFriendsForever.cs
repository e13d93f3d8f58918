/*
 * Tracks turtle grabs for one achievement. The profile's grabbedTurtles total sets the counter
 * directly, while each GRABBED_TURTLES stat event increments it by the reported amount.
 * Registering and unregistering each handle both sources together, in the same order.
 */
using UnityEngine;

public class BestFriendsForever : BKAchievement
{
	
	public BestFriendsForever (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent( ProfileData.grabbedTurtles, this.checkAchievement );
		GameStats.registerEvent( Stats.GRABBED_TURTLES, this.checkAchievement );
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.grabbedTurtles, this.checkAchievement );
		GameStats.unregisterEvent( Stats.GRABBED_TURTLES, this.checkAchievement );
	}
}
