/// <summary>
/// Ride a snake and a turtle in the same run.
/// </summary>
public class RideSnakeAndTurtleBeach : AllInOneRunMission
{
	public RideSnakeAndTurtleBeach(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart, Stats.GRABBED_SNAKES, Stats.GRABBED_TURTLES)
	{
	}
}
