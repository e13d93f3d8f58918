/// <summary>
/// N meters through the cave in one run wearing the mining helmet.
/// </summary>
public class RunCaveHat : Mission
{
	/// <summary>
	/// Passes Stats.NONE because DISTANCE_CAVE is registered directly below.
	/// </summary>
	public RunCaveHat(Missions indexToSave, string text, MissionManager.Group group, string image, int value, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, value, Stats.NONE, rewardValue, isHeart)
	{
	}

	/// <summary>
	/// totalValue is the cave distance so far; it must reach the goal passed in as value while the
	/// mining helmet is the current hat at that tick, and a null current hat never wins.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		Hat currentHat = HatManager.Instance.getCurrentHat();
		if (totalValue >= _valueToCompare && currentHat != null && currentHat.hatIndex == Hats.MiningHelmet)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.DISTANCE_CAVE, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.DISTANCE_CAVE, valueChanged);
	}
}
