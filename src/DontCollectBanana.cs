/// <summary>
/// Wins once the player covers the target distance without grabbing a banana. The meter position of
/// the last grab is stored, each DISTANCE event measures the meters covered since then, and
/// maxDistance keeps the longest such gap until reset.
/// </summary>
public class DontCollectBanana : Mission
{
    private int lastPosition;
    private int maxDistance;

    public DontCollectBanana(Missions indexToSave, string text, MissionManager.Group group, string image, int meters, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, meters, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.GRABBED_BANANAS)
        {
            // The gap is measured from this grab position, so each grab starts a new stretch.
            lastPosition = GameStats.getMeters();
        }
        else if (stat == Stats.DISTANCE)
        {
            int position = GameStats.getMeters();

            // Before any grab lastPosition is 0 from reset, so the gap runs from the start. With
            // the last grab at 120 and the player now at 420, the gap is 300.
            int distance = position - lastPosition;

            if (maxDistance < distance)
            {
                maxDistance = distance;
            }

            // Compared against the longest gap seen, which only grows until reset.
            if (maxDistance >= _valueToCompare)
            {
                MissionManager.winMission(_missionIndex, true);
            }
        }
    }

    public override void reset()
    {
        lastPosition = 0;
        maxDistance = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.GRABBED_BANANAS, valueChanged);
        GameStats.registerEvent(Stats.DISTANCE, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.GRABBED_BANANAS, valueChanged);
        GameStats.unregisterEvent(Stats.DISTANCE, valueChanged);
    }
}
