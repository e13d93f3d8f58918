/// <summary>
/// Adds up beach distance since the last collision with a beach castle or bush, and wins once it
/// reaches the target number of meters. Distance and collision events share one handler, and reset
/// sets the running distance to zero.
/// </summary>
public class DontBumpObstaclesBeach : Mission
{
    private int distance;

    public DontBumpObstaclesBeach(Missions indexToSave, string text, MissionManager.Group group, string image, int meters, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, meters, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            case Stats.DISTANCE_BEACH:
                // Adds the distance increment carried by the event, not the overall total.
                distance += increaseOrSetValue;
                break;
            case Stats.COLLISION_WITH_BEACH_CASTLE:
            case Stats.COLLISION_WITH_BEACH_BUSH:
                // Either obstacle wipes all progress. With a target of 500, a castle hit after 300
                // meters sets distance to 0, so another 500 are needed.
                distance = 0;
                break;
            default:
                break;
        }

        // Also checked after collisions, but those leave distance at 0, so only a distance event
        // can pass a positive target.
        if (distance >= _valueToCompare)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void reset()
    {
        distance = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.DISTANCE_BEACH, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_BEACH_CASTLE, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_BEACH_BUSH, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.DISTANCE_BEACH, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BEACH_CASTLE, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BEACH_BUSH, valueChanged);
    }
}
