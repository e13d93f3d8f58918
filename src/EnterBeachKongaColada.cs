/// <summary>
/// Wins when the player enters the beach while the current hat is KongaColada. The hat is read from
/// HatManager each time the beach stat changes.
/// </summary>
public class EnterBeachKongaColada : Mission
{
    private int status;

    public EnterBeachKongaColada(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
        : base(indexToSave, text, group, image, 1, Stats.NONE, rewardValue, isHeart)
    {
    }

    private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
    {
        Hat currentHat = HatManager.Instance.getCurrentHat();
        // The null check comes first, so hatIndex is never read from a null hat.
        if (currentHat != null && currentHat.hatIndex == Hats.KongaColada)
        {
            MissionManager.winMission(_missionIndex, true);
        }
    }

    public override void registerEvents()
    {
        GameStats.registerEvent(Stats.ACCESS_BEACH, valueChanged);
    }

    public override void unregisterEvents()
    {
        GameStats.unregisterEvent(Stats.ACCESS_BEACH, valueChanged);
    }
}
