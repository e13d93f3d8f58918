/// <summary>
/// Three currents in a row: a distance tick on the ground between them breaks the chain.
/// </summary>
public class Swim3Currents : Mission
{
	/// <summary>
	/// Currents grabbed in a row since the last grounded distance tick or reset.
	/// </summary>
	private int _count;

	public Swim3Currents(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 3, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	/// <summary>
	/// A distance tick breaks the chain only while the move controller reports ground; ticks off
	/// the ground leave the count alone. Each grabbed stream adds one, so grab, grab, grounded
	/// tick, grab leaves 1. Three grabs with no grounded tick between them reach the target of 3
	/// passed to the base.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (stat == Stats.DISTANCE && GameLogic.Instance.mainChar.getMoveController().isOnGround())
		{
			_count = 0;
		}
		if (stat == Stats.GRABBED_STREAMS)
		{
			_count++;
		}
		if (_count >= _valueToCompare)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void reset()
	{
		_count = 0;
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.DISTANCE, valueChanged);
		GameStats.registerEvent(Stats.GRABBED_STREAMS, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.DISTANCE, valueChanged);
		GameStats.unregisterEvent(Stats.GRABBED_STREAMS, valueChanged);
	}
}
