/*
 * Adds each crocodile-snap event's increment to progress; there is no profile subscription, so
 * progress comes only from game stats.
 */
using UnityEngine;

public class SeeYouLaterAlligator : BKAchievement
{
	public SeeYouLaterAlligator(string outerID, int referenceValue) : base(outerID, referenceValue){}

	/// <summary>
	/// Only increaseOrSetValue is used; the total is ignored.
	/// </summary>
	private void checkAchievement(Stats type, int total, int increaseOrSetValue)
	{
		incrementAchievementCurrentValue(increaseOrSetValue);
	}

	public override void registerEvents ()
	{
		GameStats.registerEvent(Stats.CROCK_SNAPS, checkAchievement);
	}

	public override void unregisterEvents ()
	{
		GameStats.unregisterEvent(Stats.CROCK_SNAPS, checkAchievement);
	}
}
