/// <summary>
/// Enter the underwater area wearing the diving goggles.
/// </summary>
public class UseDivingEquipmentUnderwater : Mission
{
	public UseDivingEquipmentUnderwater(Missions indexToSave, string text, MissionManager.Group group, string image, int rewardValue, bool isHeart = false)
		: base(indexToSave, text, group, image, 1, Stats.NONE, rewardValue, isHeart)
	{
	}

	/// <summary>
	/// The stat's values are ignored. Entering the underwater area wins only if the hat worn at
	/// that moment is the diving goggles. With no hat or any other hat nothing happens, and the
	/// next entry is checked again.
	/// </summary>
	private void valueChanged(Stats stat, int totalValue, int increaseOrSetValue)
	{
		Hat currentHat = HatManager.Instance.getCurrentHat();
		if (currentHat != null && currentHat.hatIndex == Hats.DivingGoggles)
		{
			MissionManager.winMission(_missionIndex, true);
		}
	}

	public override void registerEvents()
	{
		GameStats.registerEvent(Stats.ACCESS_UNDERWATER, valueChanged);
	}

	public override void unregisterEvents()
	{
		GameStats.unregisterEvent(Stats.ACCESS_UNDERWATER, valueChanged);
	}
}
