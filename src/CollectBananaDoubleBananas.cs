/// <summary>
/// Wins when the grabbed-banana total reaches the target after the double-banana power-up has been
/// used. The power-up sets a flag that stays true until reset, so the two conditions can be met on
/// separate events.
/// </summary>
public class CollectBananaDoubleBananas : Mission
{
    private bool doubleBananaActive;

    public CollectBananaDoubleBananas(Missions indexToSave, string text, MissionManager.Group group, string image, int bananas, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, bananas, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (stat == Stats.USED_DOUBLE_BANANA)
        {
            doubleBananaActive = true;
        }

        // Uses totalValue, the running total from GameStats, not a count kept here, so bananas
        // grabbed before the power-up still count. With a target of 50, 48 grabbed before using
        // it, and then the next grabs reaching 50, the mission is won.
        if (stat == Stats.GRABBED_BANANAS && totalValue >= _valueToCompare && doubleBananaActive)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void reset()
    {
        doubleBananaActive = false;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.USED_DOUBLE_BANANA, valueChanged);
        GameStats.registerEvent(Stats.GRABBED_BANANAS, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.USED_DOUBLE_BANANA, valueChanged);
        GameStats.unregisterEvent(Stats.GRABBED_BANANAS, valueChanged);
    }
}
