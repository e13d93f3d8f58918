/// <summary>
/// A current, then an underwater obstacle hit, then the next current. As for currents in a row, a
/// distance tick on the ground (a current missed) starts over.
/// </summary>
public class PassCurrentHitObstacle : Mission
{
	private int _step;

	public PassCurrentHitObstacle(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		switch (stat)
		{
			case Stats.GRABBED_STREAMS:
				_step = _step == 2 ? 3 : 1;
				break;
			case Stats.COLLISION_WITH_UNDERWATER_OBSTACLE:
				if (_step == 1)
				{
					_step = 2;
				}
				break;
			case Stats.DISTANCE:
				if (_step != 3 && GameLogic.Instance.mainChar.getMoveController().isOnGround())
				{
					_step = 0;
				}
				break;
		}
		if (_step == 3)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void reset()
	{
		_step = 0;
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.GRABBED_STREAMS, valueChanged);
		GameStats.registerEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
		GameStats.registerEvent(Stats.DISTANCE, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.GRABBED_STREAMS, valueChanged);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
		GameStats.unregisterEvent(Stats.DISTANCE, valueChanged);
	}
}
