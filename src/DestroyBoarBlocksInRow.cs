/// <summary>
/// Counts hog rock collisions since the last collision with an obstacle, and wins when that streak
/// reaches the target number of blocks. reset and the constructor set the streak to zero.
/// </summary>
public class DestroyBoarBlocksInRow : Mission
{
    private int count;

    public DestroyBoarBlocksInRow(Missions indexToSave, string text, MissionManager.Group group, string image, int blocks, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, blocks, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.COLLISION_WITH_OBSTACLES)
        {
            // Any obstacle collision starts the streak over.
            count = 0;
        }

        if (stat == Stats.COLLISION_WITH_HOG_ROCKS)
        {
            // Adds one per event and ignores the event's increment. With a target of 3, rock,
            // rock, obstacle, rock leaves count at 1.
            count++;
        }

        // Checked after both kinds of event. After an obstacle the streak is 0, so only a rock hit
        // can bring it to a positive target.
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
        GameStats.registerEvent(Stats.COLLISION_WITH_OBSTACLES, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_HOG_ROCKS, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_OBSTACLES, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_HOG_ROCKS, valueChanged);
    }
}
