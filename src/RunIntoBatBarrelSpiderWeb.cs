/// <summary>
/// Run into a bat, a barrel and a spider web in the same run.
/// </summary>
public class RunIntoBatBarrelSpiderWeb : AllInOneRunMission
{
	public RunIntoBatBarrelSpiderWeb(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, rewardValue, isHeart, Stats.COLLISION_WITH_BATS, Stats.COLLISION_WITH_SLOWBARREL, Stats.COLLISION_WITH_WEBS)
	{
	}
}
