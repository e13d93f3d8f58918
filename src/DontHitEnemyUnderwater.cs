/// <summary>
/// Wins once the player travels the target distance underwater without hitting an underwater
/// obstacle. Entering underwater and each obstacle collision set the reference position to the
/// current meters. Each underwater distance event measures the gap from that position and records
/// the longest gap in maxDistance; reset clears both values.
/// </summary>
public class DontHitEnemyUnderwater : Mission
{
    private int lastPosition;
    private int maxDistance;

    public DontHitEnemyUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int meters, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, meters, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            case Stats.ACCESS_UNDERWATER:
            case Stats.COLLISION_WITH_UNDERWATER_OBSTACLE:
                // Setting the reference on entry keeps meters covered before the dive out of the
                // gap. A collision starts the stretch over from where it happened.
                lastPosition = GameStats.getMeters();
                break;
            case Stats.DISTANCE_UNDERWATER:
                {
                    int position = GameStats.getMeters();
                    // With a collision at 2000 and the player now at 2350, the gap is 350.
                    int distance = position - lastPosition;

                    if (maxDistance < distance)
                    {
                        maxDistance = distance;
                    }

                    // The win compares the current gap, so the target must be met in one unbroken
                    // stretch since the last entry or collision.
                    if (distance >= _valueToCompare)
                    {
                        MissionManager.winMission(_missionIndex, true);
                    }
                }
                break;
            default:
                break;
        }
    }

    public override void reset()
    {
        lastPosition = 0;
        maxDistance = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
        GameStats.registerEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
        GameStats.unregisterEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
    }
}
