/// <summary>
/// Ride a snake and a boar in the same run.
/// </summary>
public class RideSnakeAndBoar : AllInOneRunMission
{
	public RideSnakeAndBoar(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart, Stats.GRABBED_SNAKES, Stats.GRABBED_HOGS)
	{
	}
}
