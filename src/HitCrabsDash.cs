/// <summary>
/// Counts crab collisions made while in the Tackle move state, and wins once the count reaches the
/// target. Collisions in other states add nothing, and reset, which the constructor also calls,
/// sets the count to zero.
/// </summary>
public class HitCrabsDash : Mission
{
    private int count;

    public HitCrabsDash(Missions indexToSave, string text, MissionManager.Group group, string image, int value, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, value, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        if (GameLogic.Instance.mainChar.getMoveState() == MoveController.PlayerStates.Tackle)
        {
            // Adds the event's increment, so one event can raise the count by more than one.
            count += increaseOrSetValue;
        }

        // Checked on every crab collision, including ones outside the tackle state.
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
        GameStats.registerEvent(Stats.COLLISION_WITH_CRABS, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_CRABS, valueChanged);
    }
}
