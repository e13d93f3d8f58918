using UnityEngine;

public class BananaBeatsGorilla : BKAchievement
{	
	public bool deathByAnotherType = false;

	public BananaBeatsGorilla(string outerID) : base(outerID, 1d) 
	{
	}
	
	void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		switch(type)
		{
			case Stats.DISTANCE:
				// cheesy way to reset every time the user starts a new game.
				if(total == 1)
				{
					deathByAnotherType = false;
				}
				break;
			// Only DEATH_TYPE events reach here, since only DEATH_TYPE and DISTANCE are registered.
			default:
				// A death by the banana ball completes unless the flag is set; any other death
				// type sets it until the next reset.
				if(increaseOrSetValue == (int)MainCharacter.DeathType.BananaBall)
				{
					if(deathByAnotherType == false)
					{
						completeAchievement();
					}
				}
				else
				{
					deathByAnotherType = true;
				}
				break;
		}
	}

	public override void registerEvents()
	{		
		GameStats.registerEvent(Stats.DEATH_TYPE, checkAchievement);
		GameStats.registerEvent(Stats.DISTANCE, checkAchievement);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.DEATH_TYPE, checkAchievement);	
		GameStats.unregisterEvent(Stats.DISTANCE, checkAchievement);	
	}
}
