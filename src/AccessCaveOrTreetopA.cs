/// <summary>
/// Completes the mission once treetop and cave entries add up to three. Either stat triggers the
/// same handler, and registerEvents and unregisterEvents must attach and detach that handler on
/// both stats.
/// </summary>
public class AccessCaveOrTreetopA : Mission
{
    public AccessCaveOrTreetopA(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // Reads both stored totals rather than the event arguments, so it does not matter which
        // stat fired; two treetop entries plus one cave entry give 3.
        int total = GameStats.getValue(Stats.ACCESS_TREETOP) + GameStats.getValue(Stats.ACCESS_CAVE);

        if (total >= 3)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.ACCESS_TREETOP, valueChanged);
        GameStats.registerEvent(Stats.ACCESS_CAVE, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.ACCESS_TREETOP, valueChanged);
        GameStats.unregisterEvent(Stats.ACCESS_CAVE, valueChanged);
    }
}
