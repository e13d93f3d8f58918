/*
 * Completes on the first underwater crocodile-snap stat event, without looking at the event's
 * values.
 */
using UnityEngine;

public class HotPursuit : BKAchievement
{
	/// <summary>
	/// Reference value is fixed at 1 because a single event is enough.
	/// </summary>
	public HotPursuit(string outerID) : base(outerID, 1){}

	private void checkAchievement(Stats stat, int totalValue, int increaseOrSetValue)
	{
		completeAchievement();
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.CROCK_UNDERWATER_SNAPS, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.CROCK_UNDERWATER_SNAPS, checkAchievement);
	}
}
