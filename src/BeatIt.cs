/*
 * Mirrors the profile's completedObjectivesCount into the achievement counter; each change passes
 * the new total to updateAchievementCurrentValue, which sets rather than adds. Only this one
 * profile event is subscribed.
 */
using UnityEngine;

public class BeatIt : BKAchievement
{
	
	public BeatIt (string outerID, int referenceValue) : base (outerID, referenceValue)
	{
	}
	
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		updateAchievementCurrentValue(total);
	}
	
	public override void registerEvents() {
		ProfileManager.registerEvent( ProfileData.completedObjectivesCount, this.checkAchievement );
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent( ProfileData.completedObjectivesCount, this.checkAchievement );
	}
}
