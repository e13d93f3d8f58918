/// <summary>
/// Tracks a streak of balloon collisions and wins when the streak reaches the target amount. An
/// avoided balloon ends the streak and sets it back to zero, and reset does the same.
/// </summary>
public class CollectBalloonsInARow : Mission
{
    private int count;

    public CollectBalloonsInARow(Missions indexToSave, string text, MissionManager.Group group, string image, int ammount, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, ammount, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            case Stats.AVOIDED_BALLOONS:
                // One avoided balloon discards the whole streak. With a target of 5, four
                // collected and then one avoided leaves count at 0.
                count = 0;
                break;
            case Stats.COLLISION_WITH_BALLOON:
                // Adds the event's increment rather than 1, so one event can advance the streak by
                // more than one.
                count += increaseOrSetValue;
                break;
            default:
                break;
        }

        // Checked after both kinds of event. After an avoided balloon, count is 0, so the check
        // passes only when the target is zero or less.
        if (count >= _valueToCompare)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void reset()
    {
        count = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.COLLISION_WITH_BALLOON, valueChanged);
        GameStats.registerEvent(Stats.AVOIDED_BALLOONS, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BALLOON, valueChanged);
        GameStats.unregisterEvent(Stats.AVOIDED_BALLOONS, valueChanged);
    }
}
