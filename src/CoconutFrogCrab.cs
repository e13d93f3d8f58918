/// <summary>
/// Wins once the player has hit a beach coconut, bounced on a frog and hit a crab, in any order.
/// All three registered stats go to one handler that sets a flag for each, and the flags stay set
/// until reset clears them.
/// </summary>
public class CoconutFrogCrab : Mission
{
    private bool coco;
    private bool frog;
    private bool crab;

    public CoconutFrogCrab(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // The stat argument tells which registered event fired. Any other stat leaves the flags as
        // they are.
        switch (stat)
        {
            case Stats.COLLISION_WITH_BEACH_COCONUT:
                coco = true;
                break;
            case Stats.BOUNCES_FROG:
                frog = true;
                break;
            case Stats.COLLISION_WITH_CRABS:
                crab = true;
                break;
            default:
                break;
        }

        // Runs after every event, so the win comes on whichever of the three arrives last. For
        // example crab, then coconut, then frog wins on the frog bounce.
        if (coco && frog && crab)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    /// <summary>
    /// Also called from the constructor, so a new mission starts with no part done.
    /// </summary>
    public override void reset()
    {
        coco = false;
        frog = false;
        crab = false;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.COLLISION_WITH_BEACH_COCONUT, valueChanged);
        GameStats.registerEvent(Stats.BOUNCES_FROG, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_CRABS, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BEACH_COCONUT, valueChanged);
        GameStats.unregisterEvent(Stats.BOUNCES_FROG, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_CRABS, valueChanged);
    }
}
