/// <summary>
/// At least one power dash in each of the jungle, the cave and the treetop in one run.
/// </summary>
public class PowerDashInAllAreas : Mission
{
	private bool _jungle;
	private bool _cave;
	private bool _treetop;

	public PowerDashInAllAreas(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		reset();
	}

	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		// The area is read when the dash counter changes, so each dash counts for the area the run
		// is in at that moment; a dash in any other area sets no flag.
		switch (GameLogic.Instance.currentAreaType)
		{
			case eArea.JUNGLE:
				_jungle = true;
				break;
			case eArea.CAVE:
				_cave = true;
				break;
			case eArea.TREE_TOP:
				_treetop = true;
				break;
		}
		// The flags stay set until reset, so the three dashes can come in any order.
		if (_jungle && _cave && _treetop)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void reset()
	{
		_jungle = false;
		_cave = false;
		_treetop = false;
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
