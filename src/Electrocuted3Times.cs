/// <summary>
/// Wins when the player is hit by eels three times in a row, with no piranha, blowfish, squid or
/// jellyfish hit in between. All five collision stats feed one handler that keeps the streak, and
/// reset, which the constructor also calls, sets it back to zero.
/// </summary>
public class Electrocuted3Times : Mission
{
    private int eelHitsInARow;

    public Electrocuted3Times(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            case Stats.COLLISION_WITH_EEL:
                // Each eel event adds exactly one and ignores the event's increment.
                eelHitsInARow++;
                break;
            case Stats.COLLISION_WITH_PIRANA:
            case Stats.COLLISION_WITH_BLOWFISH:
            case Stats.COLLISION_WITH_SQUID:
            case Stats.COLLISION_WITH_JELLYFISH:
                // A hit from any of the other four enemies breaks the streak.
                eelHitsInARow = 0;
                break;
            default:
                break;
        }

        // Tests for exactly 3, so the win fires on the third hit in a row. For example, eel, eel,
        // squid, eel, eel, eel wins on the last eel. A fourth eel brings the count to 4, and the
        // test fails until a reset or another enemy hit sets it back to 0.
        if (eelHitsInARow == 3)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void reset()
    {
        eelHitsInARow = 0;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.COLLISION_WITH_EEL, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_JELLYFISH, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_EEL, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_JELLYFISH, valueChanged);
    }
}
