/// <summary>
/// Reach the treetop, the cave and the underwater area in the same run.
/// </summary>
public class ReachTreetopCaveUnderwater : AllInOneRunMission
{
	public ReachTreetopCaveUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart, Stats.ACCESS_TREETOP, Stats.ACCESS_CAVE, Stats.ACCESS_UNDERWATER)
	{
	}
}
