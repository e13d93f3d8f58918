/*
 * Completes the achievement whenever GameStats reports an ESCAPED_BANANA_DANGER_ZONE event,
 * whatever the values passed; registerEvents and unregisterEvents add and remove the handler that
 * does this.
 */
using UnityEngine;

public class AtLastSecond : BKAchievement
{	
	int status = 0;
	
	public AtLastSecond(string outerID) : base(outerID, 1d) 
	{
	}
	
	void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		completeAchievement();
	}

	public override void registerEvents()
	{		
		GameStats.registerEvent(Stats.ESCAPED_BANANA_DANGER_ZONE, checkAchievement);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.ESCAPED_BANANA_DANGER_ZONE, checkAchievement);		
	}
}
