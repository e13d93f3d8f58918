/*
 * Shows the golden-heart shop offered when the player lacks hearts to revive, filling three price
 * labels from store items and optionally a free-heart video offer. Each paid button buys a heart
 * bundle through ShopManager, and each purchase callback runs onPurchaseSucceeded. That method
 * starts the revive only once the heart count reaches the number PowerupManager requires;
 * otherwise the popup stays open for more purchases. The video path fetches an ad, asks for
 * confirmation, then grants one heart in reviveHeartComplete and reuses the same revive check.
 */
using UnityEngine;

public class GuiMoreHeartsPopup : GuiMenuBase {


	public UILabel button1Price;
	public UILabel button2Price;
	public UILabel button3Price;

	public GameObject heartsTitle;
	public GameObject noFreeHearts;
	public GameObject mainBg;
	public GameObject bgExtension;
	public GameObject freeHearts;


	protected override void onEnableActions(){

		// Runs on every enable, so prices and the promo layout are refreshed each time the popup
		// is shown.
		initMoreHeartsPopUp ();

		AnalyticsManager.instance.RegisterScreen ("More Hearts Popup");
	}

	protected override void onDisableActions(){
		
	}

	public void initMoreHeartsPopUp(){
		
		// Prices
		PurchasableItem a = Unibiller.GetPurchasableItemById ("bk3.appids.banana_kong_golden_heart_3");
		// If the store does not return an item, its label keeps whatever text it already had.
		if (a != null) {
			button1Price.text = a.localizedPriceString; 
		}
		
		a = Unibiller.GetPurchasableItemById ("bk3.appids.banana_kong_golden_heart_12");
		if (a != null) {
			button2Price.text = a.localizedPriceString; 
		}
		
		a = Unibiller.GetPurchasableItemById ("bk3.appids.banana_kong_golden_heart_100");
		if (a != null) {
			button3Price.text = a.localizedPriceString; 
		}


		// The ad manager decides whether the free-heart offer appears; the layout below is
		// switched either way, so no state from an earlier showing carries over.
		if(Singleton<BKAdManager>.Instance.canShowHeartPromo()){
			showFreeHeartPromo(true);
		}else{
			showFreeHeartPromo(false);
		}

	}

	public void showFreeHeartPromo(bool val){
		
		// With the promo, the main background, title and paid-heart block shift left (for example
		// the background to x = -81) to make room for the extension and free-heart panel; without
		// it they return to x = 0 and the extension is hidden.
		if (val) {  
			bgExtension.SetActive (true);
			mainBg.SetActive (true);
			mainBg.transform.localPosition = new Vector3 (-81, 0, 0);
			heartsTitle.transform.localPosition = new Vector3 (-5, 152, 0);
			noFreeHearts.transform.localPosition = new Vector3 (-95, 0, 0); 
			freeHearts.SetActive (true);
			
		} else {
			 
			bgExtension.SetActive (false);
			mainBg.SetActive (true);
			mainBg.transform.localPosition = new Vector3 (0, 0, 0);
			heartsTitle.transform.localPosition = new Vector3 (0, 152, 0);
			noFreeHearts.transform.localPosition = new Vector3 (0, 0, 0);  
			freeHearts.SetActive (false);
		
		
		}		
	}

	/**
	 * Click 100 hearts Button. 
	 */
	public void onClick100Heart() 
	{
		//invalid touch while animating
		if (isAnimating()) return;
		
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
		
		
		//buy the bundle 100 (will continue flow on callback)
		HeartBundle bundle100 = Singleton<ShopManager>.Instance.getHeartBundle( ProfileData.heartbundle3 );
		
		// Purchase is asynchronous; the delegate runs only if the bundle reports success, and then
		// triggers the revive check before logging analytics.
		bundle100.buy( delegate ()
                      {
				onPurchaseSucceeded(); 
				Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id433_Purchase_GoldenHeart_in_ReviveShop );
				
				AnalyticsManager.instance.RegisterEvent ("Ingame", "Transaction", "433_Purchase_GoldenHeart_in_ReviveShop");
			
		}
		);
	}
	
	/**
	 * Click 25 hearts Button. 
	 */
	public void onClick25Heart() 
	{
		//invalid touch while animating
		if (isAnimating()) return;
		
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
		
		HeartBundle bundle25 = Singleton<ShopManager>.Instance.getHeartBundle( ProfileData.heartbundle2 );
		
		//buy the bundle 25 (will continue flow on callback)
		bundle25.buy( delegate ()
                     {
				onPurchaseSucceeded(); 
				Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id433_Purchase_GoldenHeart_in_ReviveShop );
				
				AnalyticsManager.instance.RegisterEvent ("Ingame", "Transaction", "433_Purchase_GoldenHeart_in_ReviveShop");
			
		}
		);
	}
	
	/**
	 * Click 5 hearts Button. 
	 */
	public void onClick5Hearts() 
	{
		//invalid touch while animating
		if (isAnimating()) return;
		
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
		
		HeartBundle bundle5 = Singleton<ShopManager>.Instance.getHeartBundle( ProfileData.heartbundle1 );
		
		//buy the bundle 5 (will continue flow on callback)
		bundle5.buy( delegate ()
                    {
				onPurchaseSucceeded();
				Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id433_Purchase_GoldenHeart_in_ReviveShop );
				
				AnalyticsManager.instance.RegisterEvent ("Ingame", "Transaction", "433_Purchase_GoldenHeart_in_ReviveShop");
			
		}
		);
	}

	/**
	 * Click Free hearts Button. 
	 */
	public void onClickFreeHearts() 
	{

		// Ignores taps while the menu tweens are still playing.
		if (isAnimating()) return;
		
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		reviveHeartVideo();

	}


	/**
	 * Show Free Hearts from video
	 */
	void reviveHeartVideo()
	{
	
		// The ad is requested before the confirmation popup so it can load while the player reads
		// it.
		Heyzap.HZIncentivizedAd.fetch(Constants.HZ_HEARTS_TAG);
		
		Singleton<PopupManager>.Instance.showTextButtonPopup(	"msgVideoAdHeart",
                                                             "btnYesVideoAd", 
		                                                     "btnNoVideoAd" , 
		                                                     delegate() {
			// The completion handler is registered only after the player accepts, so declining
			// leaves no pending reward.
			Singleton<BKAdManager>.Instance.selectCompleteEvent(new BKAdManager.AdCompleteEvent(reviveHeartComplete));
			
			// This callback runs from the popup's yes handler, which calls closePopup right after
			// it returns.
			Singleton<PopupManager>.Instance.avoidNextPopupClose();
			Heyzap.HZIncentivizedAd.show(Constants.HZ_HEARTS_TAG);
			
		}
		);
		
		
		
	}
	
	/**
	 * Show Free Hearts from video once complete
	 */
	void reviveHeartComplete()
	{
		// Grants exactly one heart per completed video.
		Singleton<ShopManager>.Instance.addHearts(1);
		
		Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP,"msgCongratulationsVideoAdHearts",null,null,null,true);
		/**
		 * save time to play durver.
		 */
		ProfileManager.setData(ProfileData.videoPromoHeartLastDate, BKUtils.getHoursSince1601(), true);
		// Records the time in hours and a used flag so the ad manager can limit how often the
		// promo is offered.
		ProfileManager.setData(ProfileData.usedVideoPromoHeart, 1, true);
		
		// The popup is hidden before the revive check, and the completion handler is removed
		// afterwards so a later ad does not grant another heart.
		Singleton<GuiController>.Instance.moreHeartsPopUpShow(false);
		onPurchaseSucceeded();
		Singleton<BKAdManager>.Instance.removeCompleteEvent();
		
		Singleton<BKAdManager>.Instance.resetPromoCycle(BKAdManager.RUNS_BETWEEN_VIDEO_WATCHED);
	
		
		
	}

	/**
	 * On Purchase Succeeded. 
	 */
	public void onPurchaseSucceeded() {

		// Example: with 2 hearts owned and 3 needed nothing happens and the popup stays; buying a
		// bundle that lifts the count to 3 or more starts the exit tweens and the revive.
		if( Singleton<ShopManager>.Instance.currentHearts() >= Singleton<PowerupManager>.Instance.getGolderHeartsNeeded()){
			playTweens(UITweener.MenuTweenType.End, OnRebirthExitScreen, GuiController.MenuType.None);
			Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id431_Revive_GoldenHeart );
			AnalyticsManager.instance.RegisterEvent( "Ingame", "Press Revive Button", "431_Revive_GoldenHeart" );
			
			Singleton<GuiController>.Instance.closeCurrentMenu (); //if bought more than 1
		}

	}

	private void OnRebirthExitScreen() {

		// Called when the exit tweens finish, not when the button is pressed.
		Singleton<GuiController>.Instance.StartRebirth();
		
	}
	
	/**
	 * Click Back Button. Return to Main Menu
	 */
	public override void onPressBackButton() {

		//invalid touch while animating
		if (isAnimating()) return;
		// Leaving without buying returns to the Missions menu rather than reviving.
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.Missions);
	}


}
