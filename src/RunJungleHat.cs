/// <summary>
/// N meters through the jungle in one run wearing any hat.
/// </summary>
public class RunJungleHat : Mission
{
	public RunJungleHat(Missions indexToSave, string text, MissionManager.Group group, string image, int value, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, value, Stats.NONE, rewardValue, isHeart)
	{
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		Hat currentHat = HatManager.Instance.getCurrentHat();
		// Any non-null hat qualifies, checked only at the current tick; e.g. with a goal of 500,
		// the first DISTANCE_JUNGLE event with totalValue of 500 or more and some hat on wins.
		if (totalValue >= _valueToCompare && currentHat != null)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.DISTANCE_JUNGLE, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.DISTANCE_JUNGLE, valueChanged);
	}
}
