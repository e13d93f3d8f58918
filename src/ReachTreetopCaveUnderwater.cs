/// <summary>
/// Reach the treetop, the cave and the underwater area in the same run.
/// </summary>
public class ReachTreetopCaveUnderwater : Mission
{
	public ReachTreetopCaveUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
	}

	/// <summary>
	/// Reads the run's own counts, so any of the events checks the whole set.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (GameStats.getValue(Stats.ACCESS_TREETOP) > 0 && GameStats.getValue(Stats.ACCESS_CAVE) > 0 && GameStats.getValue(Stats.ACCESS_UNDERWATER) > 0)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.ACCESS_TREETOP, valueChanged);
		GameStats.registerEvent(Stats.ACCESS_CAVE, valueChanged);
		GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.ACCESS_TREETOP, valueChanged);
		GameStats.unregisterEvent(Stats.ACCESS_CAVE, valueChanged);
		GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
	}
}
