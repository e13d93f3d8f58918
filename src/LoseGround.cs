using UnityEngine;

public class LoseGround : BKAchievement
{
	private int status;
	public LoseGround(string outerID) : base(outerID, 1){}

	private void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		// Both the Crash death type and the TripDeath player state must hold at the same event.
		if(totalValue == (int)MainCharacter.DeathType.Crash && GameLogic.Instance.mainChar.getPlayerState() == MainCharacter.PlayerState.TripDeath){
			completeAchievement();
		}
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.DEATH_TYPE, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.DEATH_TYPE, checkAchievement);
	}
}
