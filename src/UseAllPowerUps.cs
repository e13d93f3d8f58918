/// <summary>
/// Use each power-up of the shop once in a run, each seen through the stat its use raises.
/// </summary>
public class UseAllPowerUps : Mission
{
	private static readonly Stats[] _powerUps =
	{
		Stats.GRABBED_RAINBOW_BANANAS, Stats.GRABBED_BIRDS, Stats.GRABBED_MAGNET, Stats.GRABBED_HOGS, Stats.BOUNCES_GIRAFFE,
		Stats.DISTANCE_GLIDE, Stats.GRABBED_TURTLES, Stats.COLLISION_WITH_TREASURE, Stats.GRABBED_SNAKES
	};

	public UseAllPowerUps(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		foreach (Stats powerUp in _powerUps)
		{
			if (GameStats.getValue(powerUp) == 0)
			{
				return;
			}
		}
		MissionManager.winMission(_missionIndex, true);
	}

	public override void registerEvents()
	{
		foreach (Stats powerUp in _powerUps)
		{
			GameStats.registerEvent(powerUp, valueChanged);
		}
	}

	public override void unregisterEvents()
	{
		foreach (Stats powerUp in _powerUps)
		{
			GameStats.unregisterEvent(powerUp, valueChanged);
		}
	}
}
