/// <summary>
/// Run into a bat, a barrel and a spider web in the same run.
/// </summary>
public class RunIntoBatBarrelSpiderWeb : Mission
{
	public RunIntoBatBarrelSpiderWeb(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
	}

	/// <summary>
	/// Reads the run's own counts, so any of the events checks the whole set.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (GameStats.getValue(Stats.COLLISION_WITH_BATS) > 0 && GameStats.getValue(Stats.COLLISION_WITH_SLOWBARREL) > 0 && GameStats.getValue(Stats.COLLISION_WITH_WEBS) > 0)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.COLLISION_WITH_BATS, valueChanged);
		GameStats.registerEvent(Stats.COLLISION_WITH_SLOWBARREL, valueChanged);
		GameStats.registerEvent(Stats.COLLISION_WITH_WEBS, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.COLLISION_WITH_BATS, valueChanged);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_SLOWBARREL, valueChanged);
		GameStats.unregisterEvent(Stats.COLLISION_WITH_WEBS, valueChanged);
	}
}
