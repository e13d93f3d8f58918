/// <summary>
/// Ride the snake for N meters without catching another canopy rope.
/// </summary>
public class StaySameRope : Mission
{
	/// <summary>
	/// Meters ridden on the snake since the last canopy rope change or reset; either one sets it
	/// back to 0.
	/// </summary>
	private int _distance;

	public StaySameRope(Missions indexToSave, string text, MissionManager.Group group, string image, int value, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, value, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	/// <summary>
	/// Both registered stats arrive here. A rope change clears the count, and a snake distance tick
	/// adds its increment. With a target of 100, ticks of 60 then 50 win at 110, while 60, a rope
	/// change, then 50 end at 50 and do not win.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (stat == Stats.CANOPY_ROPE_CHANGED)
		{
			_distance = 0;
		}
		else
		{
			_distance += increaseOrSetValue;
		}
		if (_distance >= _valueToCompare)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void reset()
	{
		_distance = 0;
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.CANOPY_ROPE_CHANGED, valueChanged);
		GameStats.registerEvent(Stats.DISTANCE_SNAKE, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.CANOPY_ROPE_CHANGED, valueChanged);
		GameStats.unregisterEvent(Stats.DISTANCE_SNAKE, valueChanged);
	}
}
