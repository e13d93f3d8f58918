/// <summary>
/// Ride a snake, a boar and a turtle in the same run.
/// </summary>
public class RideSnakeBoarTurtle : AllInOneRunMission
{
	public RideSnakeBoarTurtle(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart, Stats.GRABBED_SNAKES, Stats.GRABBED_HOGS, Stats.GRABBED_TURTLES)
	{
	}
}
