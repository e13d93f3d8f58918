/// <summary>
/// Let a snake pass, then ride a later one in the same run.
/// </summary>
public class SkipOnePickSecondSnake : Mission
{
	private bool _skipped;

	public SkipOnePickSecondSnake(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		// One avoided snake arms the mission until reset; the else branch can only be
		// GRABBED_SNAKES, the other registered stat.
		if (stat == Stats.AVOIDED_SNAKES)
		{
			_skipped = true;
		}
		else if (_skipped)
		{
			// A ride before any skip does nothing, so ride, skip, ride wins on the second ride.
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void reset()
	{
		_skipped = false;
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.AVOIDED_SNAKES, valueChanged);
		GameStats.registerEvent(Stats.GRABBED_SNAKES, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.AVOIDED_SNAKES, valueChanged);
		GameStats.unregisterEvent(Stats.GRABBED_SNAKES, valueChanged);
	}
}
