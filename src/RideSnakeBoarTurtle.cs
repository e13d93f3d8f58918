/// <summary>
/// Ride a snake, a boar and a turtle in the same run.
/// </summary>
public class RideSnakeBoarTurtle : Mission
{
	public RideSnakeBoarTurtle(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
	}

	/// <summary>
	/// Reads the run's own counts, so any of the events checks the whole set.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (GameStats.getValue(Stats.GRABBED_SNAKES) > 0 && GameStats.getValue(Stats.GRABBED_HOGS) > 0 && GameStats.getValue(Stats.GRABBED_TURTLES) > 0)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.GRABBED_SNAKES, valueChanged);
		GameStats.registerEvent(Stats.GRABBED_HOGS, valueChanged);
		GameStats.registerEvent(Stats.GRABBED_TURTLES, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.GRABBED_SNAKES, valueChanged);
		GameStats.unregisterEvent(Stats.GRABBED_HOGS, valueChanged);
		GameStats.unregisterEvent(Stats.GRABBED_TURTLES, valueChanged);
	}
}
