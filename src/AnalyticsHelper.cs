/*
 * Sends two engagement metrics, each as a Flurry event and as an AnalyticsManager event. The first
 * is the number of runs since the profile recorded a banana-item purchase. The second is the
 * shop's banana stash adjusted by a caller-supplied amount. Both methods read counters owned
 * elsewhere and only report them.
 */
using UnityEngine;

public class AnalyticsHelper {
	
	public static void ReportNumberOfRunsSinceLastBananaItem(string itemName) {
		
		int runsPlayed = ProfileManager.getData(ProfileData.timesPlayed);
        int runsBought = ProfileManager.getData(ProfileData.runsWhenBananaItemBought);
        // Example: 12 runs played and a purchase recorded at run 9 gives 3. Nothing is sent when
        // the stored purchase run is 0 or the difference is negative.
        int runsSinceLastTime = runsPlayed - runsBought;
        if(runsBought != 0 && runsSinceLastTime >= 0)
        {
            Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id314_Number_of_Runs_Since_Last_BananaItem);
            AnalyticsManager.instance.RegisterEvent(
                "Engagement" // category
                , "Runs since last Banana Purchase (" + itemName + ")" // action
                , "Number of Runs" // label
                , runsSinceLastTime
                );
        }
	}
	
	/// <summary>
	/// The value reported is the current stash plus modifier: 250 bananas with modifier 50 reports
	/// 300.
	/// </summary>
	public static void ReportStashWhenPurchasing(int modifier) {		
		int bananaStash = Singleton<ShopManager>.Instance.currentBananas();	
		
        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id315_Banana_Stash_when_Purchasing);
		
		AnalyticsManager.instance.RegisterEvent(
			"Engagement" // category
			,"Bananas inventory before Banana Purchase" // action
			,"Number of Bananas Owned" // label
			,(bananaStash + modifier)
			);		        
	}
}
