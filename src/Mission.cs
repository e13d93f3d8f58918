using System;

/// <summary>
/// A one-run mission: won when its linked stat reaches _valueToCompare during a run. Subclasses
/// pass Stats.NONE and listen to the stats they need.
/// </summary>
public class Mission
{
	public Missions _missionIndex;
	public string _titleTextKey;
	public MissionManager.Group _group;
	public string _imageURL;
	public int _valueToCompare;
	public Stats _linkedStat;
	public MissionStatus _status = MissionStatus.NotActive;
	public bool statusChanged;

	public Mission(Missions indexToSave, string text, MissionManager.Group group, string image, int valueToCompare, Stats linkedStat, int rewardValue, bool isHeart = false)
	{
		_missionIndex = indexToSave;
		_titleTextKey = text;
		_group = group;
		_imageURL = image;
		_valueToCompare = valueToCompare;
		_linkedStat = linkedStat;
	}

	private void linkedValueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		if (totalValue >= _valueToCompare)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public virtual void registerEvents()
	{
		GameStats.registerEvent(_linkedStat, linkedValueChanged);
	}

	public virtual void unregisterEvents()
	{
		GameStats.unregisterEvent(_linkedStat, linkedValueChanged);
	}

	public virtual void reset()
	{
	}

	/// <summary>
	/// The run's value, capped at the goal.
	/// </summary>
	public virtual int getCurrentValue()
	{
		return Math.Min(GameStats.getValue(_linkedStat), _valueToCompare);
	}

	public virtual int getTotalValue()
	{
		return _valueToCompare;
	}

	public virtual int getLeftValue()
	{
		return getTotalValue() - getCurrentValue();
	}

	/// <summary>
	/// Called for a won mission and for a skipped one alike: both count towards the next reward.
	/// </summary>
	public virtual void completeMission()
	{
		RewardManager.Instance.addCompletedMission(1);
		_status = MissionStatus.Finnished;
	}

	public bool isNotResolved()
	{
		return _status == MissionStatus.NotResolved;
	}

	public bool isFinnished()
	{
		return _status == MissionStatus.Finnished;
	}

	public bool isGroup(MissionManager.Group group)
	{
		return _group == group;
	}

	/// <summary>
	/// A mission won in the run stays available, so it keeps its slot until it is completed.
	/// </summary>
	public bool isAvailable()
	{
		return !isFinnished();
	}
}
