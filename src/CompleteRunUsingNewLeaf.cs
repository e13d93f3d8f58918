/// <summary>
/// Wins when a DEATH_TYPE stat change happens while the current parachute is anything other than
/// the first entry in the shop's parachute list.
/// </summary>
public class CompleteRunUsingNewLeaf : Mission
{
    public CompleteRunUsingNewLeaf(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // The event values are ignored. Only the stat and the parachute comparison against
        // _parachutes[0] decide the win.
        if (stat == Stats.DEATH_TYPE && ParachuteManager.Instance.getCurrentParachute() != ShopManager.Instance._parachutes[0])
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
