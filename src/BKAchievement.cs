using System;

/// <summary>
/// Base of the game's achievements: turns progress towards referenceValue into the service's
/// percentage (0..100) and reports it through BKSocialManager; a completed one is reported once.
/// </summary>
public abstract class BKAchievement
{
	public string serviceID;
	protected double referenceValue;
	private double _currentValue;
	private BKAchievementData _data;

	protected BKAchievement(string outerID, double referenceValue)
	{
		serviceID = outerID;
		this.referenceValue = referenceValue;
	}

	/// <summary>
	/// The service's data for this achievement; attaching it resumes from the service's progress.
	/// </summary>
	public BKAchievementData data
	{
		get { return _data; }
		set
		{
			_data = value;
			if(_data != null)
				_currentValue = _data.getProgress() * referenceValue / 100;
		}
	}

	public abstract void registerEvents();
	public abstract void unregisterEvents();

	protected void completeAchievement()
	{
		if(BKSocialManager.Instance.isAchievementComplete(this))
			return;
		if(BKSocialManager.Instance.unlockAchievement(this))
			unregisterEvents();
	}

	protected void updateAchievementCurrentValue(double value)
	{
		_currentValue = value;
		reportProgress();
	}

	protected void incrementAchievementCurrentValue(double value)
	{
		_currentValue += value;
		reportProgress();
	}

	private void reportProgress()
	{
		double percent = Math.Min(_currentValue / referenceValue * 100, 100);
		if(percent >= 100)
			completeAchievement();
		// The service's progress never goes down, so only a rise is reported.
		else if(percent > _data.getProgress())
			BKSocialManager.Instance.updateAchievementStatus(this, percent);
	}
}
