/*
 * Counts obstacles destroyed by the sonic boom since the last turtle grab, and completes once a
 * destroy arrives with the count already at referenceValue.
 */
using UnityEngine;

public class SonicBoom : BKAchievement
{
	private int count;
	public SonicBoom(string outerID, int referenceValue) : base(outerID, referenceValue){}

	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		switch(type){
		case Stats.GRABBED_TURTLES:
			// Grabbing a turtle restarts the chain.
			count = 0;
			break;
		case Stats.OBSTACLES_DESTROYED_BY_SONIC_BOOM:
			// Example: with referenceValue 3, destroys one to three raise count to 3, and the
			// fourth completes the achievement.
			if(count < referenceValue){
				count++;
			}
			else {
				completeAchievement();
			}
			break;
		}
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.OBSTACLES_DESTROYED_BY_SONIC_BOOM, checkAchievement);
		GameStats.registerEvent(Stats.GRABBED_TURTLES, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.OBSTACLES_DESTROYED_BY_SONIC_BOOM, checkAchievement);
		GameStats.unregisterEvent(Stats.GRABBED_TURTLES, checkAchievement);
	}
}
