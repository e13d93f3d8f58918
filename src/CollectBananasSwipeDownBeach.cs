/// <summary>
/// Counts beach bananas grabbed while the player is in the FastFall move state, and wins when that
/// count reaches the target. Bananas grabbed in other states are ignored, and reset, which the
/// constructor also calls, sets the count to zero.
/// </summary>
public class CollectBananasSwipeDownBeach : Mission
{
    private int ammount;

    public CollectBananasSwipeDownBeach(Missions indexToSave, string text, MissionManager.Group group, string image, int bananas, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, bananas, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    public override void reset()
    {
        ammount = 0;
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // The state is read at the moment of each grab event, so only grabs made during the fast
        // fall itself add the event's increment.
        if (GameLogic.Instance.mainChar.getMoveState() == MoveController.PlayerStates.FastFall)
        {
            ammount += increaseOrSetValue;
        }

        if (ammount >= _valueToCompare)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.GRABBED_BANANAS_BEACH, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.GRABBED_BANANAS_BEACH, valueChanged);
    }
}
