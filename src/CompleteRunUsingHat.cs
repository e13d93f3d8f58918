/// <summary>
/// Wins when a DEATH_TYPE stat change happens while HatManager reports a current hat. The hat is
/// read at that moment.
/// </summary>
public class CompleteRunUsingHat : Mission
{
    public CompleteRunUsingHat(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // Any DEATH_TYPE event qualifies, whatever its values. A null current hat does not win.
        if (stat == Stats.DEATH_TYPE && HatManager.Instance.getCurrentHat() != null)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.DEATH_TYPE, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.DEATH_TYPE, valueChanged);
    }
}
