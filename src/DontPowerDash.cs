/// <summary>
/// Wins once the player covers the target distance without using a power dash. Each power dash
/// moves the reference position to the current meters. Each DISTANCE event measures the gap from
/// that position and also keeps the longest gap in maxDistance.
/// </summary>
public class DontPowerDash : Mission
{
    private int lastPosition;
    private int maxDistance;

    public DontPowerDash(Missions indexToSave, string text, MissionManager.Group group, string image, int meters, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, meters, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.USED_POWER_DASHES)
        {
            // Using a power dash starts the measured stretch over from here.
            lastPosition = GameStats.getMeters();
        }
        else if (stat == Stats.DISTANCE)
        {
            int position = GameStats.getMeters();

            // Before any dash the reference is 0 from reset, so meters count from the start. With
            // a dash at 700 and the player now at 1000, the gap is 300.
            int distance = position - lastPosition;

            if (maxDistance < distance)
            {
                maxDistance = distance;
            }

            // Compared with the current gap, so the target must be covered since the latest dash.
            if (distance >= _valueToCompare)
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
        GameStats.registerEvent(Stats.USED_POWER_DASHES, valueChanged);
        GameStats.registerEvent(Stats.DISTANCE, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.USED_POWER_DASHES, valueChanged);
        GameStats.unregisterEvent(Stats.DISTANCE, valueChanged);
    }
}
