/// <summary>
/// A mission won once each of its stats has counted at least once in the same run.
/// </summary>
public class AllInOneRunMission : Mission
{
	private readonly Stats[] _stats;

	public AllInOneRunMission(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart, params Stats[] stats)
		: base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
	{
		_stats = stats;
	}

	/// <summary>
	/// Reads the run's own counts, so any of the events checks the whole set.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		foreach (Stats s in _stats)
		{
			if (GameStats.getValue(s) <= 0)
			{
				return;
			}
		}
		MissionManager.winMission(_missionIndex, true);
	}

	public override void registerEvents()
	{
		foreach (Stats s in _stats)
		{
			GameStats.registerEvent(s, valueChanged);
		}
	}

	public override void unregisterEvents()
	{
		foreach (Stats s in _stats)
		{
			GameStats.unregisterEvent(s, valueChanged);
		}
	}
}
