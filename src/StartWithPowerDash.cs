/// <summary>
/// A power dash at the start of the run: within its first 100 meters, the start JumpStarter uses.
/// </summary>
public class StartWithPowerDash : Mission
{
	public StartWithPowerDash(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 100, Stats.NONE, rewardValue, isHeart)
	{
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (GameStats.getMeters() <= _valueToCompare)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.USED_POWER_DASHES, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.USED_POWER_DASHES, valueChanged);
	}
}
