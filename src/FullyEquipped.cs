/*
 * Measures how far the power-up and utility items have been upgraded, as the sum of their current
 * levels over the sum of their available levels. registerEvents subscribes one handler to the
 * profile entry of each PowerUp in both shop arrays. Any of those events makes the handler
 * recompute the ratio from the shop's current state. unregisterEvents walks the same two arrays to
 * remove those subscriptions.
 */
using UnityEngine;

public class FullyEquipped : BKAchievement
{
	/// <summary>
	/// The reference value is 1, which the ratio reaches when each counted item's level equals its
	/// pricePerLevel length.
	/// </summary>
	public FullyEquipped(string outerID) : base(outerID, 1){}

	/// <summary>
	/// Ignores its arguments and rebuilds both sums from the shop on each call; array entries that
	/// are not PowerUp add to neither sum.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
		double currentLevelSum = 0;
		double maxLevel = 0;
		Item [] itm = ShopManager.Instance._powerUps;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null){
				currentLevelSum += ShopManager.Instance.getItemLevel(itmCast.itemID);
				maxLevel += itmCast.pricePerLevel.Length;
			}
		}

		itm = ShopManager.Instance._utilities;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null){
				currentLevelSum += ShopManager.Instance.getItemLevel(itmCast.itemID);
				maxLevel += itmCast.pricePerLevel.Length;
			}
		}

		// Example: two power-ups with 5 price entries each, at levels 3 and 2, give 5/10 = 0.5.
		updateAchievementCurrentValue(currentLevelSum/maxLevel);
	}

	public override void registerEvents ()
	{
		Item [] itm = ShopManager.Instance._powerUps;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null) ProfileManager.registerEvent(itmCast.profileIndex, checkAchievement);
		}
		itm = ShopManager.Instance._utilities;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null) ProfileManager.registerEvent(itmCast.profileIndex, checkAchievement);
		}
	}

	public override void unregisterEvents ()
	{
		Item [] itm = ShopManager.Instance._powerUps;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null) ProfileManager.unregisterEvent(itmCast.profileIndex, checkAchievement);
		}
		itm = ShopManager.Instance._utilities;
		for(int x = 0; x < itm.Length; x++){
			PowerUp itmCast = itm[x] as PowerUp;
			if(itmCast != null) ProfileManager.unregisterEvent(itmCast.profileIndex, checkAchievement);
		}
	}
}
