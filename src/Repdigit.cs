/*
 * Completes when the profile's distance event delivers a value of two or more digits that are all
 * the same.
 */
using UnityEngine;

public class Repdigit : BKAchievement
{
	public Repdigit(string outerID) : base(outerID, 1){}

	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		// Values of 9 or less are single digits and never qualify.
		if(increaseOrSetValue > 9){
			char [] totalChars = increaseOrSetValue.ToString().ToCharArray();
			char firstChar = totalChars[0];
			bool found = false;
			// found becomes true at the first digit that differs from the first one; for example,
			// 333 passes and 334 stops at index 2.
			for(int x = 0; x < totalChars.Length && !found; x++){
				char totalChar = totalChars[x];
				if(firstChar != totalChar){
					found = true;
				}
			}

			if(!found){
				completeAchievement();
			}
		}
	}

	public override void registerEvents ()
	{
		ProfileManager.registerEvent(ProfileData.distanceTotal, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		ProfileManager.unregisterEvent(ProfileData.distanceTotal, checkAchievement);
	}
}
