/*
 * Sets the achievement counter to the number of hats bought whenever any hat's profile slot
 * changes, recounting through ShopManager and ignoring the event's values. One subscription is
 * made per hat in ShopManager's _hats, which must already be filled when registering.
 */
using UnityEngine;

public class FashionVictim : BKAchievement
{
	
	public FashionVictim (string outerID, int referenceValue) : base (outerID, referenceValue)
	{
	}
	
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		//Recalculate from 0 (Reset)
		updateAchievementCurrentValue( Singleton<ShopManager>.Instance.countBoughtHats() );
	}
	
	public override void registerEvents() {
		foreach(var hat in Singleton<ShopManager>.Instance._hats)
		{
			ProfileManager.registerEvent( hat.profileIndex, this.checkAchievement );
		}
	}
	
	public override void unregisterEvents() {
		foreach(var hat in Singleton<ShopManager>.Instance._hats)
		{
			ProfileManager.unregisterEvent( hat.profileIndex, this.checkAchievement );
		}
	}
}
