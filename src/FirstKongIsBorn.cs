/*
 * Completes a one-step achievement when the current banana count reported by the profile equals
 * exactly 1981; a count that passes that number without landing on it does not complete it.
 */
using UnityEngine;

public class FirstKongIsBorn : BKAchievement
{
	
	public FirstKongIsBorn (string outerID) : base (outerID, 1)
	{
	}
	
	public void checkAchievement( ProfileData type , int total , int increaseOrSetValue)
	{
		if ( total == 1981 )
		{
			completeAchievement();
		}
	}
		
	public override void registerEvents() {
		ProfileManager.registerEvent(ProfileData.bananaCurrent, this.checkAchievement );
	}
	
	public override void unregisterEvents() {
		ProfileManager.unregisterEvent(ProfileData.bananaCurrent, this.checkAchievement );
	}
	
}
