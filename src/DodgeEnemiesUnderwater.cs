/// <summary>
/// Judges each underwater visit separately. Entering underwater starts a fresh attempt. Leaving to
/// the jungle or beach wins the mission if, during that visit, the player hit a squid but none of
/// the eel, piranha, blowfish or jellyfish. One handler receives all registered stats and keeps
/// three flags. reset clears those flags, and every entry underwater sets them up again.
/// Registration and unregistration cover the same nine stats.
/// </summary>
public class DodgeEnemiesUnderwater : Mission
{
    private bool inWater;
    private bool collided;
    private bool collidedWithSquid;

    public DodgeEnemiesUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            // Clears the per-visit hit flags on each entry, so hits from an earlier visit do not
            // carry into this one.
            case Stats.ACCESS_UNDERWATER:
                inWater = true;
                collided = false;
                collidedWithSquid = false;
                break;
            case Stats.ACCESS_JUNGLE:
            // Both exits are judged the same way. Requiring inWater means that reaching the jungle
            // or beach with no underwater entry since reset cannot win.
            case Stats.ACCESS_BEACH:
                // For example, a squid hit with no other enemy hit wins on exit. A squid hit plus
                // one eel hit does not, because collided is true.
                if (inWater && !collided && collidedWithSquid)
                {
                    MissionManager.winMission(_missionIndex, true);
                }
                break;
            // A hit from any of these four enemies spoils the current visit.
            case Stats.COLLISION_WITH_EEL:
            case Stats.COLLISION_WITH_PIRANA:
            case Stats.COLLISION_WITH_BLOWFISH:
            case Stats.COLLISION_WITH_JELLYFISH:
                collided = true;
                break;
            // A squid hit is required for the win and does not spoil the visit.
            case Stats.COLLISION_WITH_SQUID:
                collidedWithSquid = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Also called from the constructor, so no visit is in progress until the first
    /// ACCESS_UNDERWATER event.
    /// </summary>
    public override void reset()
    {
        collided = false;
        inWater = false;
        collidedWithSquid = false;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.COLLISION_WITH_EEL, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
        GameStats.registerEvent(Stats.COLLISION_WITH_JELLYFISH, valueChanged);

        GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.registerEvent(Stats.ACCESS_JUNGLE, valueChanged);
        GameStats.registerEvent(Stats.ACCESS_BEACH, valueChanged);

        GameStats.registerEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.COLLISION_WITH_EEL, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_PIRANA, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_BLOWFISH, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_SQUID, valueChanged);
        GameStats.unregisterEvent(Stats.COLLISION_WITH_JELLYFISH, valueChanged);

        GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
        GameStats.unregisterEvent(Stats.ACCESS_JUNGLE, valueChanged);
        GameStats.unregisterEvent(Stats.ACCESS_BEACH, valueChanged);

        GameStats.unregisterEvent(Stats.COLLISION_WITH_UNDERWATER_OBSTACLE, valueChanged);
    }
}
