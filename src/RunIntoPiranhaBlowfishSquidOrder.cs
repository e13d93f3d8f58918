/// <summary>
/// Hit a piranha, then a blowfish, then a squid. A hit out of order starts over; a piranha always
/// starts a new sequence.
/// </summary>
public class RunIntoPiranhaBlowfishSquidOrder : Mission
{
	/// <summary>
	/// 0 none, 1 piranha hit, 2 blowfish right after it, 3 squid right after that.
	/// </summary>
	private int _step;

	public RunIntoPiranhaBlowfishSquidOrder(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		switch (stat)
		{
			case Stats.COLLISION_WITH_PIRANA:
				// A piranha restarts at step 1 even mid-sequence, so piranha, piranha, blowfish,
				// squid still wins.
				_step = 1;
				break;
			case Stats.COLLISION_WITH_BLOWFISH:
				// A blowfish not right after a piranha, or a second blowfish in a row, drops back
				// to 0.
				_step = _step == 1 ? 2 : 0;
				break;
			case Stats.COLLISION_WITH_SQUID:
				// E.g. piranha, blowfish, blowfish goes 1, 2, 0, and a squid then also gives 0.
				_step = _step == 2 ? 3 : 0;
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
		GameStats.registerEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
		GameStats.registerEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
		GameStats.registerEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
	}
}
