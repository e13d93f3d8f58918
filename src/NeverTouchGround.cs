/// <summary>
/// Won on leaving the underwater area for jungle or beach when no underwater distance tick of
/// that visit was on the ground.
/// </summary>
public class NeverTouchGround : Mission
{
	/// <summary>
	/// Set on entering the underwater area and cleared on any jungle or beach access, so leaving
	/// wins only after an underwater visit.
	/// </summary>
	private bool _inWater;
	private bool _touched;

	public NeverTouchGround(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		switch (stat)
		{
			case Stats.ACCESS_UNDERWATER:
				_inWater = true;
				// Each entry starts a fresh visit, so ground touches from an earlier dive do not
				// count against this one.
				_touched = false;
				break;
			case Stats.DISTANCE_UNDERWATER:
				// The ground is sampled only on underwater distance ticks, so a touch between two
				// ticks is not seen.
				if (GameLogic.Instance.mainChar.getMoveController().isOnGround())
				{
					_touched = true;
				}
				break;
			// Reached only by ACCESS_JUNGLE and ACCESS_BEACH, the other stats registered below; a
			// jungle access with no dive before it just leaves _inWater false.
			default:
				if (_inWater && !_touched)
				{
					MissionManager.winMission(_missionIndex, true);
				}
				_inWater = false;
				break;
		}
	}

	public override void reset()
	{
		_inWater = false;
		_touched = false;
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
		GameStats.registerEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
		GameStats.registerEvent(Stats.ACCESS_JUNGLE, valueChanged);
		GameStats.registerEvent(Stats.ACCESS_BEACH, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
		GameStats.unregisterEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
		GameStats.unregisterEvent(Stats.ACCESS_JUNGLE, valueChanged);
		GameStats.unregisterEvent(Stats.ACCESS_BEACH, valueChanged);
	}
}
