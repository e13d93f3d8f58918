/// <summary>
/// Use each power-up of the shop once in a run, each seen through the stat its use raises.
/// </summary>
public class UseAllPowerUps : AllInOneRunMission
{
	public UseAllPowerUps(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart,
			Stats.GRABBED_RAINBOW_BANANAS, Stats.GRABBED_BIRDS, Stats.GRABBED_MAGNET, Stats.GRABBED_HOGS, Stats.BOUNCES_GIRAFFE,
			Stats.DISTANCE_GLIDE, Stats.GRABBED_TURTLES, Stats.COLLISION_WITH_TREASURE, Stats.GRABBED_SNAKES)
	{
	}
}
