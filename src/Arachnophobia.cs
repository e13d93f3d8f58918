/*
 * Counts progress for one achievement from two event sources. A change to the profile's
 * spiderWebTotal overwrites the counter with that total, while each in-game COLLISION_WITH_WEBS
 * stat adds only its increment. registerEvents and unregisterEvents attach and detach both
 * handlers together.
 */
using UnityEngine;

public class Arachnophobia : BKAchievement
{
	
	public Arachnophobia (string outerID, int referenceValue) : base (outerID, referenceValue)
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
		ProfileManager.registerEvent( ProfileData.spiderWebTotal, this.checkAchievement );
		GameStats.registerEvent(Stats.COLLISION_WITH_WEBS, this.checkAchievement);
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.spiderWebTotal, this.checkAchievement );
		GameStats.unregisterEvent(Stats.COLLISION_WITH_WEBS, this.checkAchievement);
	}
}
