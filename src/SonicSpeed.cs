/*
 * Completes when the main character's desired velocity is 8.7 or more at any distance event.
 */
using UnityEngine;

public class SonicSpeed : BKAchievement
{
	public SonicSpeed(string outerID) : base(outerID, 1){}

	/// <summary>
	/// Distance events serve only as the trigger; their values are not used.
	/// </summary>
	private void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if(GameLogic.Instance.mainChar.getMoveController().getDesiredVelocity() >= 8.7f){
			completeAchievement();
		}
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.DISTANCE, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.DISTANCE, checkAchievement);
	}
}
