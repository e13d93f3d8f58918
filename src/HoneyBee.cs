/*
 * Counts flower bounces made without touching the ground in between, and completes the achievement
 * once that chain reaches referenceValue.
 */
using UnityEngine;

public class HoneyBee : BKAchievement
{
	/// <summary>
	/// Flower bounces since the character was last found on the ground; held only in memory.
	/// </summary>
	private int count;
	public HoneyBee(string outerID, int referenceValue) : base (outerID, referenceValue){}

	private void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		switch (stat) {
		case Stats.DISTANCE:
			// Ground contact is checked only when a distance event arrives, and a grounded check
			// resets the chain.
			if (GameLogic.Instance.mainChar.getMoveController().isOnGround())
				count = 0;

			break;
		case Stats.BOUNCES_FLOWER:
			count++;
			break;
		}

		// Example: with referenceValue 5, the fifth bounce with no grounded distance event in
		// between completes it.
		if(count >= referenceValue){
			completeAchievement();
		}
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.DISTANCE, checkAchievement);
		GameStats.registerEvent(Stats.BOUNCES_FLOWER, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.DISTANCE, checkAchievement);
		GameStats.unregisterEvent(Stats.BOUNCES_FLOWER, checkAchievement);
	}
}
