/// <summary>
/// Counts ropes grabbed since the player was last on the ground, and wins when the count reaches
/// the target. DISTANCE events are used to check repeatedly whether the character is on the ground.
/// </summary>
public class HangLianaInARow : Mission
{
    private int count;

    public HangLianaInARow(Missions indexToSave, string text, MissionManager.Group group, string image, int ropes, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, ropes, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.DISTANCE && GameLogic.Instance.mainChar.getMoveController().isOnGround())
        {
            count = 0;
        }

        if (stat == Stats.GRABBED_ROPES)
        {
            // Adds one per grab and ignores the event's increment.
            count++;
        }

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
        GameStats.registerEvent(Stats.DISTANCE, valueChanged);
        GameStats.registerEvent(Stats.GRABBED_ROPES, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.DISTANCE, valueChanged);
        GameStats.unregisterEvent(Stats.GRABBED_ROPES, valueChanged);
    }
}
