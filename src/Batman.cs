/*
 * Drives one achievement counter from bat collisions. A batsTotal profile change sets the counter
 * to the stored total; a COLLISION_WITH_BATS stat adds just its increment, ignoring the running
 * total. The two handlers are overloads picked by the event's key type.
 */
using UnityEngine;

public class Batman : BKAchievement
{
	
	public Batman (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent( ProfileData.batsTotal, this.checkAchievement );
		GameStats.registerEvent( Stats.COLLISION_WITH_BATS, this.checkAchievement );
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.batsTotal, this.checkAchievement );
		GameStats.unregisterEvent( Stats.COLLISION_WITH_BATS, this.checkAchievement );
	}
}
