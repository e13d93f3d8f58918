/*
 * Tracks how many shop items are owned across parachutes, hats, power-ups and utilities.
 * registerEvents subscribes one handler to the profile entry of each item in the four shop arrays.
 * On any such event the handler asks the shop for fresh counts and sets progress to their sum.
 * unregisterEvents walks the same arrays in the same order, so it removes exactly what was added
 * only while the arrays hold the same items.
 */
using UnityEngine;

public class ShoppingTour : BKAchievement
{
	private int count;
	public ShoppingTour(string outerID, int referenceValue) : base(outerID, referenceValue){}

	/// <summary>
	/// Event arguments are ignored and the count is rebuilt from ShopManager on each call.
	/// </summary>
	private void checkAchievement(ProfileData type, int total, int increaseOrSetValue)
	{
	    int boughtItemsCount = ShopManager.Instance.countBoughtParachutes() +
	        ShopManager.Instance.countBoughtHats() +
	        ShopManager.Instance.countBoughtPowerups() +
	        ShopManager.Instance.countBoughtUtilities();

	    // Example: 2 parachutes, 1 hat, 3 power-ups and 0 utilities bought give 6.
	    updateAchievementCurrentValue(boughtItemsCount);
	}
	public override void registerEvents ()
	{
		Parachute[] parachutes = ShopManager.Instance._parachutes;
		Hat[] hats = ShopManager.Instance._hats;
		Item[] powerups = ShopManager.Instance._powerUps;
		Item[] utilities = ShopManager.Instance._utilities;
		for(int x = 0; x < parachutes.Length; x++){
		    Parachute p = parachutes[x];
		    ProfileManager.registerEvent(p.profileIndex, checkAchievement);
		}

		for(int x = 0; x < hats.Length; x++){
		    Hat h = hats[x];
		    ProfileManager.registerEvent(h.profileIndex, checkAchievement);
		}

		// Power-ups and utilities are registered without a PowerUp type check, so each entry's
		// profileIndex is used as is.
		for(int x = 0; x < powerups.Length; x++){
		    Item pw = powerups[x];
		    ProfileManager.registerEvent(pw.profileIndex, checkAchievement);
		}

		for(int x = 0; x < utilities.Length; x++){
		    Item u = utilities[x];
		    ProfileManager.registerEvent(u.profileIndex, checkAchievement);
		}
	}

	public override void unregisterEvents ()
	{
		Parachute[] parachutes = ShopManager.Instance._parachutes;
		Hat[] hats = ShopManager.Instance._hats;
		Item[] powerups = ShopManager.Instance._powerUps;
		Item[] utilities = ShopManager.Instance._utilities;

		// Same four arrays and order as registerEvents, so each subscription added there is
		// removed here.
		for(int x = 0; x < parachutes.Length; x++){
		    Parachute p = parachutes[x];
		    ProfileManager.unregisterEvent(p.profileIndex, checkAchievement);
		}

		for(int x = 0; x < hats.Length; x++){
		    Hat h = hats[x];
		    ProfileManager.unregisterEvent(h.profileIndex, checkAchievement);
		}

		for(int x = 0; x < powerups.Length; x++){
		    Item pw = powerups[x];
		    ProfileManager.unregisterEvent(pw.profileIndex, checkAchievement);
		}

		for(int x = 0; x < utilities.Length; x++){
		    Item u = utilities[x];
		    ProfileManager.unregisterEvent(u.profileIndex, checkAchievement);
		}
	}
}
