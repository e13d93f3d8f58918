/*
 * Completes when the player's jump stat reaches referenceValue while the run's distance is still
 * 100 meters or less.
 */
using UnityEngine;

public class JumpStarter :BKAchievement
{
	public JumpStarter(string outerID, int referenceValue) : base (outerID, referenceValue){}

	private void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		// Example: with referenceValue 10, a total of 10 counts only if getMeters still reads 100
		// or less.
		if(totalValue >= referenceValue && GameStats.getMeters() <= 100){
			completeAchievement();
		}
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.JUMPS_PLAYER, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.JUMPS_PLAYER, checkAchievement);
	}
}
