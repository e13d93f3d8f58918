/// <summary>
/// Counts beach coconut collisions made while the player is in the Tackle move state, and wins once
/// that count reaches the target passed as value. The constructor calls reset, which sets the count
/// to zero.
/// </summary>
public class BreakCoconutsDash : Mission
{
    private int count;

    public BreakCoconutsDash(Missions indexToSave, string text, MissionManager.Group group, string image, int value, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, value, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        // The move state is read when the collision event fires, so hits in any other state add
        // nothing.
        if (GameLogic.Instance.mainChar.getMoveState() == MoveController.PlayerStates.Tackle)
        {
            count += increaseOrSetValue;
        }

        // Checked on every collision, including the ones that did not add to the count.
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
        GameStats.registerEvent(Stats.COLLISION_WITH_BEACH_COCONUT, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BEACH_COCONUT, valueChanged);
    }
}
