/*
 * Completes the achievement, whose reference value is fixed at 1, on the first USED_SIMPLE_BOOST
 * stat event it receives; the event's total and increment are ignored.
 */
using UnityEngine;

public class Booster : BKAchievement
{
	
	public Booster (string outerID) : base (outerID, 1)
	{
	}
	
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		completeAchievement();
	}
	
	public override void registerEvents() {
		GameStats.registerEvent( Stats.USED_SIMPLE_BOOST, this.checkAchievement );
	}
	
	public override void unregisterEvents() {
		GameStats.unregisterEvent( Stats.USED_SIMPLE_BOOST, this.checkAchievement );
	}
}
