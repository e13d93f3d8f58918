/// <summary>
/// Wins once the player travels the target distance underwater without grabbing an underwater
/// banana. Entering underwater and each underwater grab both move the reference point to the
/// current meter position, and each underwater distance event measures the gap from that point.
/// </summary>
public class DontCollectBananaUnderwater : Mission
{
    private int lastPosition;

    public DontCollectBananaUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int distance, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, distance, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.GRABBED_BANANAS_UNDERWATER || stat == Stats.ACCESS_UNDERWATER)
        {
            // Setting the reference on entry means distance covered before diving does not count.
            lastPosition = GameStats.getMeters();
        }
        else if (stat == Stats.DISTANCE_UNDERWATER)
        {
            int position = GameStats.getMeters();

            // With a dive at 1000, a grab at 1150 and the player now at 1400, the gap is 250.
            int distance = position - lastPosition;

            // Only the current gap is compared, so the target must be covered in one stretch with
            // no grab in between.
            if (distance >= _valueToCompare)
            {
                MissionManager.winMission(_missionIndex, true);
            }
        }
    }

    /// <summary>
    /// Also called from the constructor. Until the first entry underwater, the gap is measured from
    /// meter 0.
    /// </summary>
    public override void reset()
    {
        lastPosition = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.registerEvent(Stats.GRABBED_BANANAS_UNDERWATER, valueChanged);
        GameStats.registerEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.unregisterEvent(Stats.GRABBED_BANANAS_UNDERWATER, valueChanged);
        GameStats.unregisterEvent(Stats.DISTANCE_UNDERWATER, valueChanged);
    }
}
