using System;

/// <summary>
/// Tracks progress toward a total that spans runs. Stat increments collect in tempValue, and
/// commitTempValue adds them to a ProfileData value kept by ProfileManager. The mission is won when
/// the stored value plus tempValue reaches the target, and the pending amount is committed at that
/// point. completeMission then marks the mission finished and sets the stored value back to 0.
/// Callers choose whether to keep the pending amount (commitTempValue) or drop it (resetTempValue).
/// </summary>
public class CumulativeMission : Mission
{
    private ProfileData _linkedProfile;
    private int tempValue;

    public CumulativeMission(Missions indexToSave, string text, string image, int valueToCompare, Stats linkedStat, ProfileData linkedProfile)
        : base(indexToSave, text, MissionManager.Group.NONE, image, valueToCompare, linkedStat, 0)
    {
        _linkedProfile = linkedProfile;
        tempValue = 0;
    }

    public void commitTempValue()
    {
        // Adds the pending amount to the stored value, then clears it so the same increments
        // cannot be added twice.
        ProfileManager.setData(_linkedProfile, ProfileManager.getData(_linkedProfile) + tempValue, true);
        tempValue = 0;
    }

    public void resetTempValue()
    {
        tempValue = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(_linkedStat, linkedValueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(_linkedStat, linkedValueChanged);
    }

    private void linkedValueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // Progress counts toward the win at once, even though it is not yet written to the
        // profile.
        tempValue += increaseOrSetValue;

        int total = ProfileManager.getData(_linkedProfile) + tempValue;
        // isFinnished stops the mission from being won again. For example, stored 80 plus pending
        // 25 gives 105, which meets a target of 100 and wins.
        if (!isFinnished() && total >= getTotalValue())
        {
            MissionManager.winMission(_missionIndex, true);
            // Commits after winning so the stored value includes the progress that reached the
            // target.
            commitTempValue();
        }
    }

    public override int getCurrentValue()
    {
        // Stored plus pending minus the linked stat's current total, capped at the target with
        // Math.Min. For example, stored 40, pending 10 and stat 10 give 40.
        int total = ProfileManager.getData(_linkedProfile) + tempValue - GameStats.getValue(_linkedStat);
        return Math.Min(total, _valueToCompare);
    }

    public override int getTotalValue()
    {
        return _valueToCompare;
    }

    public override int getLeftValue()
    {
        return getTotalValue() - getCurrentValue();
    }

    private void resetProfile()
    {
        ProfileManager.setData(_linkedProfile, 0, true);
    }

    /// <summary>
    /// Sets the stored progress back to 0 after finishing, so any later cumulative count starts
    /// fresh.
    /// </summary>
    public override void completeMission()
    {
        RewardManager.Instance.addCompletedMission(1);
        _status = MissionStatus.Finnished;
        resetProfile();
    }
}
