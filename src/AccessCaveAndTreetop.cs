/*
 * Tracks a mission that is won once both the treetop-access and cave-access stats have fired since
 * the last reset, in either order. registerEvents routes both stats to one handler, which sets a
 * flag for each stat and reports the win once both flags are set.
 */
using UnityEngine;

public class AccessCaveAndTreetop : Mission {

    private bool treetop;
    private bool cave;

    public AccessCaveAndTreetop(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false) : base(indexToSave, text, group, image, 0, Stats.NONE, rewardValue, isHeart)
    {
        reset();
    }

	/// <summary>
	/// Only which stat fired matters here; the total and increase values are ignored.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        switch (stat)
        {
            case Stats.ACCESS_TREETOP:
                treetop = true;
                break;
            case Stats.ACCESS_CAVE:
                cave = true;
                break;
        }

        // This is checked on every event, so the win is reported on whichever access comes second.
        if(treetop && cave)
        {
            MissionManager.winMission(_missionIndex, true);
        }

     }

    public override void reset()
    {
        treetop = false;
        cave = false;
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.ACCESS_TREETOP, new GameStats.StatEvent(valueChanged));

        GameStats.registerEvent(Stats.ACCESS_CAVE, new GameStats.StatEvent(valueChanged));
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.ACCESS_TREETOP, new GameStats.StatEvent(valueChanged));

        GameStats.unregisterEvent(Stats.ACCESS_CAVE, new GameStats.StatEvent(valueChanged));
    }
}
