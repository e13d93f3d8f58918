/*
 * Runs the game's interstitial, rewarded-video and more-apps ads, plus a rotating promo banner
 * whose state persists through ProfileManager. init decides from the play count and the remove-ads
 * purchase whether a startup interstitial is fetched, then registers the ad display listeners.
 * mainGameStarted hooks waitForAd onto the fixed update until that ad is shown. Game over calls
 * gameOverAdFetch and then showGameOverAd, which share the _canShowAd flag. Rewarded videos store
 * a callback in adCompleteEvent that the video listener invokes on a complete result. The promo
 * cycle keeps the current promo index, a lock hour and an unlock run count in the profile.
 */
using UnityEngine;
using Heyzap;
using System;
using ChartboostSDK;

public class BKAdManager : Singleton<BKAdManager>
{
	public delegate void AdCompleteEvent();

    /// <summary>
    /// Holds the single callback for the pending rewarded video; selectCompleteEvent replaces it
    /// rather than adding to it, and both the reward and failure paths clear it.
    /// </summary>
    public event AdCompleteEvent adCompleteEvent;


    /// <summary>
    /// Set by the first "available" callback, so waitForAd waits for a fetched ad; nothing shown
    /// here sets it back to false.
    /// </summary>
    Boolean adFetched = false;

    public enum PromoType
    {
        BANANA_VIDEO,
        HEART_VIDEO,
        REMOVE_ADS
    }

    /// <summary>
    /// Runs added to timesPlayed to set the next unlock run after a promo is used or its showing
    /// window runs out.
    /// </summary>
    public static int RUNS_BETWEEN_VIDEO_WATCHED = 5;
    /// <summary>
    /// Width of the showing window: the promo stays available while fewer than this many runs have
    /// passed since the unlock run.
    /// </summary>
    public static int AMOUNT_OF_RUNS_TO_SHOW_PROMO = 5;
    /// <summary>
    /// nextPromoIndex skips the heart video while the player holds more hearts than this.
    /// </summary>
    public static int MAX_AMOUNT_OF_HEARTS_FOR_PROMO = 31;

    /// <summary>
    /// Gates the next interstitial show; init sets it for the startup ad, mainGameStarted and
    /// showGameOverAd clear it, and gameOverAdFetch sets it again.
    /// </summary>
    private bool _canShowAd = true;
    /// <summary>
    /// Cycle of game-over counts between fetches; with the single entry 4, every fourth game over
    /// fetches an ad.
    /// </summary>
    private int[] ADS_SHOW_FREQ = new int[] { 4 };
    private int _currentAdFreqIndex = 0;
    private int _currentAdCount = 0;
	
	/// <summary>
	/// Banner objects indexed by PromoType value; nextPromoIndex wraps the stored index by this
	/// array's length, so the order must follow the enum.
	/// </summary>
	public GameObject[] promos;

    /// <summary>
    /// Marks that the open heart popup is the automatic first-time offer, so that declining it
    /// records showVideoAdFirstTime.
    /// </summary>
    private bool firstHeartPopUp = false;

	/// <summary>
	/// While the more-apps screen is up the black screen covers the game; OnDisable removes exactly
	/// these two handlers.
	/// </summary>
	void OnEnable(){
		Chartboost.didDisplayMoreApps += addLockScreen;
		Chartboost.didDismissMoreApps += removeLockScreen;
	} 

	void OnDisable(){
		Chartboost.didDisplayMoreApps -= addLockScreen;
		Chartboost.didDismissMoreApps -= removeLockScreen;
	}

	/// <summary>
	/// Call before mainGameStarted. The startup ad is allowed only when remove-ads is not owned and
	/// the player has played at least once; for example, timesPlayed 0 leaves _canShowAd false on
	/// first launch.
	/// </summary>
	public void init()
    {
        int timesPLayed = ProfileManager.getData(ProfileData.timesPlayed);

        if (ProfileManager.getData(ProfileData.removeAdsItem) == 0)
        {
            _canShowAd = true;
        }
        else {
            _canShowAd = false;
        }

        _canShowAd = timesPLayed > 0 && _canShowAd; 
        //if the player has played at least once the game ad can be shown

        if (_canShowAd) {
            HZInterstitialAd.fetch(Constants.HZ_BOOTUP_TAG);
        }
           
        // Listeners are set even when no startup ad is fetched, since the later game-over and
        // video fetches report through them.
        addListeners();  
	}

	//LIBRERIA HEYZAP UTIL
    private void addListeners()
    {

        
        // Shows or hides the black screen with the ad, logs clicks, and on a show or fetch failure
        // unhooks waitForAd so it stops polling.
        HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag)
        {


            if (adState.Equals("show")) { Singleton<GuiController>.Instance.showBlackScreen(true); }
            if (adState.Equals("hide"))
            {
                Singleton<GuiController>.Instance.showBlackScreen(false);
            }
            if (adState.Equals("click")){

                Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id101_Check_Ads);
                AnalyticsManager.instance.RegisterEvent("Flow", "Check Static Ad", "101_Check_Ads");

            }
            if (adState.Equals("failed")) {

                GameLogic.onGameFixedUpdate -= waitForAd;

            }
            if (adState.Equals("available"))
            {
                
                // This is the only flag waitForAd polls, and any available interstitial sets it
                // whatever its tag.
                adFetched = true;

            }
            if (adState.Equals("fetch_failed"))
            {
                GameLogic.onGameFixedUpdate -= waitForAd;

            }
            if (adState.Equals("audio_starting")) { }
            if (adState.Equals("audio_finished")) { }
        };
                HZInterstitialAd.setDisplayListener(listener);



        // A complete result invokes the stored callback. A failed fetch, a failed show and an
        // incomplete view all go to videoAdNotCompleted, which shows an error popup and clears the
        // callback.
        HZIncentivizedAd.AdDisplayListener videoListener = delegate(string adState, string adTag)
        {
            if (adState.Equals("show")){ }
            if (adState.Equals("hide"))
            {
                Singleton<GuiController>.Instance.showBlackScreen(false);
            }
            if (adState.Equals("click")) { }
            if (adState.Equals("failed"))
            {
                videoAdNotCompleted();
            }
            if (adState.Equals("available")) { }

            if (adState.Equals("fetch_failed"))
            {
                videoAdNotCompleted();
            }

            // Incentivized result events
            if (adState.Equals("incentivized_result_complete"))
            {
                Debug.Log("jk full shown");
                adCompleteEvent();
            }

            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the ad long enough to receive their reward.
                Debug.Log("jk full not watched");
                videoAdNotCompleted();
            }
        };
        HZIncentivizedAd.setDisplayListener(videoListener);
    }

    //END LIBRERIA HEYZAP UTIL

    //metodo to select the cometEvent before call a fetch
    public void selectCompleteEvent(AdCompleteEvent evt)
    {
        // Replaces any earlier callback, so only one rewarded flow can be pending at a time.
        adCompleteEvent = evt;
    }

    public void removeCompleteEvent()
    {
        adCompleteEvent = null;
    }

    /// <summary>
    /// Hooks waitForAd only if init allowed the startup ad, then clears _canShowAd so
    /// showGameOverAd stays off until gameOverAdFetch sets it again.
    /// </summary>
    public void mainGameStarted()
    {
        if (_canShowAd)
        {
            GameLogic.onGameFixedUpdate += waitForAd;
        }

        _canShowAd = false;
    }

    /// <summary>
    /// Polls every fixed update until adFetched is true, then shows the startup interstitial once
    /// and unhooks itself.
    /// </summary>
    void waitForAd()
    {
        if(adFetched){
            HZInterstitialAd.show(Constants.HZ_BOOTUP_TAG);
            GameLogic.onGameFixedUpdate -= waitForAd;
        }
    }

	public void moreGames()
    {
		Chartboost.showMoreApps(CBLocation.Default);
	}
    
	private void addLockScreen(CBLocation location)
    {
        Singleton<GuiController>.Instance.showBlackScreen(true);
	}
	
	private void removeLockScreen(CBLocation location)
    {
        Singleton<GuiController>.Instance.showBlackScreen(false);
	}
    
    /// <summary>
    /// Counts game overs and fetches when the count reaches the current frequency. With {4}, game
    /// overs 1 to 3 do nothing; the 4th fetches, sets _canShowAd and resets the count to 0.
    /// </summary>
    public void gameOverAdFetch()
    {
        if (ProfileManager.getData(ProfileData.removeAdsItem) != 0){
            return;
        }

        _currentAdCount++;

        int adFreq = ADS_SHOW_FREQ[_currentAdFreqIndex];

        if (_currentAdCount % adFreq == 0){
            HZInterstitialAd.fetch(Constants.HZ_GAMEOVER_TAG);
            _canShowAd = true;

            // Steps through the frequency array cyclically; with one entry the index stays 0.
            _currentAdFreqIndex = (_currentAdFreqIndex + 1) % ADS_SHOW_FREQ.Length;
            _currentAdCount = 0;
        }
    }

    /// <summary>
    /// Shows only if gameOverAdFetch set _canShowAd since the last show, then clears it, so each
    /// fetch leads to at most one show.
    /// </summary>
    public void showGameOverAd()
    {
        if (ProfileManager.getData(ProfileData.removeAdsItem) != 0)
        {
            return;
        }

        if (_canShowAd)
        {
            HZInterstitialAd.show(Constants.HZ_GAMEOVER_TAG);
            _canShowAd = false;
        }
        //show fullscreen ad when player dies
    }

    /// <summary>
    /// Callback set by the heart and banana flows. It grants the reward for the current promo type
    /// and stamps the hour that canShowHeartPromo or canShowBananaPromo checks. It then hides the
    /// banner, advances the promo and saves the profile; other types grant nothing but still
    /// advance.
    /// </summary>
    public void videoAdCompleted()
    {

        //sets which reward
        switch (getPromoType())
        {
            case PromoType.HEART_VIDEO:

                Singleton<ShopManager>.Instance.addHearts (1);
                Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id331_Get_Free_GoldenHearts);
                AnalyticsManager.instance.RegisterEvent("Flow", "Transaction", "331_Get_Free_GoldenHearts");
                Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "msgCongratulationsVideoAdHearts", null, null, null,true);
                ProfileManager.setData(ProfileData.videoPromoHeartLastDate, BKUtils.getHoursSince1601(), true);
                // Nothing in this class resets this flag, so canShowHeartPromo returns false from
                // here on.
                ProfileManager.setData(ProfileData.usedVideoPromoHeart, 1, true);

                break;
            case PromoType.BANANA_VIDEO:
                Singleton<ShopManager>.Instance.addBananas(250);
                Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id321_Get_Free_Bananas);
                AnalyticsManager.instance.RegisterEvent("Flow", "Transaction", "321_Get_Free_Bananas");
                Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "msgCongratulationsVideoAdBananas", null, null, null, true);
                ProfileManager.setData(ProfileData.videoPromoBananaLastDate, BKUtils.getHoursSince1601(), true);
                break;
        }

        // Must run before nextPromoIndex, because it hides the banner of the type that was just
        // rewarded.
        setPromoActive(false);
        nextPromoIndex();
        ProfileManager.saveData(false);
        Singleton<GuiController>.Instance.showBlackScreen(false);
        Singleton<GuiController>.Instance.setPromotionActive(false);

        removeCompleteEvent();
    }

    /// <summary>
    /// Used alike for fetch failures, show failures and incomplete views; no reward is given and
    /// the promo is not advanced.
    /// </summary>
    void videoAdNotCompleted()
    {
        Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "msgFailedToLoadVideoAd", null, null, null, true);
        Singleton<GuiController>.Instance.showBlackScreen(false);
        removeCompleteEvent();
    }

    /// <summary>
    /// Returns true when the promo banner may show this run. The promo unlocks once timesPlayed
    /// reaches the stored unlock run, or once 24 hours pass since the lock hour, which restarts the
    /// cycle with the unlock run at the current count. It stays available for
    /// AMOUNT_OF_RUNS_TO_SHOW_PROMO runs; after that it relocks for RUNS_BETWEEN_VIDEO_WATCHED runs
    /// and moves on to the next promo.
    /// </summary>
    public bool showPromos()
    {
        //hide all promos
        for (int i = 0; i < promos.Length; i++) {
            // Every banner is hidden first; this method never re-enables one, it only reports
            // whether the caller may.
            promos[i].SetActive(false);
        }

        bool isActive = true;
        int promoLockedHour = getPromoLockedHour();
        int currentHour = BKUtils.getHoursSince1601();
        int unlockRuns = getPromoUnlockRun();
        int totalRuns = ProfileManager.getData(ProfileData.timesPlayed);

        // Skips the remove-ads promo once that item is bought; nextPromoIndex may skip further.
        if (getPromoType() == PromoType.REMOVE_ADS){
            if (Singleton<ShopManager>.Instance.getSuperPower(ProfileData.removeAdsItem).isBought()) {
                nextPromoIndex();
            }
        }

        // Example: lock hour 100 and current hour 124 give 24, so the lock hour becomes 124 and
        // the unlock run becomes timesPlayed. Zero runs have then passed, so the promo shows.
        if (currentHour - promoLockedHour >= 24)
        {//if 24 hours later is true
            isActive = false;
            resetPromoCycle(0);
            unlockRuns = totalRuns;
        }
        else if (totalRuns >= unlockRuns)
        {
            isActive = false;
        }

        if (!isActive)
        { //promo not active

            // Example: with unlock run 10 and a window of 5, runs 10 to 14 show the promo. At run
            // 15 the unlock run becomes 20 and the next promo is selected.
            if ((totalRuns - unlockRuns) < AMOUNT_OF_RUNS_TO_SHOW_PROMO)
            {//show promo

                if (getPromoType() == PromoType.HEART_VIDEO) {
                    int hasShownVideoAdFirstTime = ProfileManager.getData(ProfileData.showVideoAdFirstTime);
                    int hasGoldenHeartAcquired = ProfileManager.getData(ProfileData.goldenHeartAcquired);
                    // The free-heart popup opens on its own only while the first-time flag is 0
                    // and goldenHeartAcquired is exactly 5; the decline handler in showHeartVideo
                    // sets the flag.
                    if (hasShownVideoAdFirstTime == 0 && hasGoldenHeartAcquired == 5)
                    {
                        firstHeartPopUp = true;
                        showHeartVideo(false);
                        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.FreeGoldenHeartPopUp);
                        AnalyticsManager.instance.RegisterScreen("Free Golden Heart Popup");
                    }
                }
            }
            else
            {
                resetPromoCycle(RUNS_BETWEEN_VIDEO_WATCHED);
                nextPromoIndex();
                isActive = true;
            }
        }


        // isActive here means locked, so the result is true when the promo may be shown.
        return !isActive;
    }

    public PromoType getPromoType()
    {
        // The profile stores the enum's int value, which also indexes promos in setPromoActive.
        return (PromoType)ProfileManager.getData(ProfileData.currentPromoIndex);
    }

    public void setPromoType(PromoType type)
    {
        ProfileManager.setData(ProfileData.currentPromoIndex, (int)type, true);
    }

    /// <summary>
    /// Saves the next index, wrapping at promos.Length, then recurses past remove-ads when it is
    /// bought and past the heart video when hearts exceed the maximum. With three promos, starting
    /// from BANANA_VIDEO with 40 hearts and remove-ads bought, it visits HEART_VIDEO and REMOVE_ADS
    /// and stops at BANANA_VIDEO, which is never skipped.
    /// </summary>
    public void nextPromoIndex()
    {
        int promoIndex = (((int)getPromoType() + 1) % promos.Length);

        ProfileManager.setData(ProfileData.currentPromoIndex, promoIndex, true);

        //cheks if ads are no on sale
        if (promoIndex == (int)PromoType.REMOVE_ADS) {
            if (Singleton<ShopManager>.Instance.getSuperPower(ProfileData.removeAdsItem).isBought()) {
                nextPromoIndex();
            }
        }else if (promoIndex == (int)PromoType.HEART_VIDEO) {
            int totalHearts = Singleton<ShopManager>.Instance.currentHearts();
            if (totalHearts > MAX_AMOUNT_OF_HEARTS_FOR_PROMO) {
                nextPromoIndex();
            } 
        }

    }

    public void setPromoActive(bool active)
    {
        promos[(int)getPromoType()].SetActive(active);
    }

    int getPromoLockedHour()
    {
        return ProfileManager.getData(ProfileData.promoLockedHour);
    }

    //Resets the cycle hor showing a video ad
    public void resetPromoCycle(int amountOfRunsToIncrease)
    {
        ProfileManager.setData(ProfileData.promoLockedHour, BKUtils.getHoursSince1601(), true);
        increasePromoUnlockRun(amountOfRunsToIncrease);
    }

    int getPromoUnlockRun()
    {
        return ProfileManager.getData(ProfileData.promoUnlockRun);
    }

    void increasePromoUnlockRun(int amountOfRunsToIncrease)
    {
        int promoAmountOfRuns = ProfileManager.getData(ProfileData.timesPlayed) + amountOfRunsToIncrease;
        ProfileManager.setData(ProfileData.promoUnlockRun, promoAmountOfRuns, true);
    }

    /// <summary>
    /// True only when strictly more than 24 hours have passed since the last banana reward; a last
    /// hour of 100 allows it from hour 125.
    /// </summary>
    public bool canShowBananaPromo()
    {
        int promoLockTime = ProfileManager.getData(ProfileData.videoPromoBananaLastDate);
        int currentTime = BKUtils.getHoursSince1601();

        if (currentTime > promoLockTime + 24)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same 24-hour rule as bananas, but false for good once the heart video has been used.
    /// </summary>
    public bool canShowHeartPromo()
    {
        if (ProfileManager.getData(ProfileData.usedVideoPromoHeart) == 1)
        { 
            return false;
        
        }

        int promoLockTime = ProfileManager.getData(ProfileData.videoPromoHeartLastDate);
        int currentTime = BKUtils.getHoursSince1601();

        if (currentTime > promoLockTime + 24)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The remove-ads purchase callback grants 1000 bananas, relocks the cycle and moves on to the
    /// next promo.
    /// </summary>
    public void promoClicked()
    {
        switch (getPromoType())
        {
            case PromoType.BANANA_VIDEO:
                showBananaVideo();
                break;
            case PromoType.HEART_VIDEO:
                showHeartVideo();
                break;
            case PromoType.REMOVE_ADS:
                //shows remove ad popup


                Singleton<ShopManager>.Instance.getSuperPower(ProfileData.removeAdsItem).buy(delegate()
                {
                         Singleton<ShopManager>.Instance.addBananas(1000);
                         resetPromoCycle(RUNS_BETWEEN_VIDEO_WATCHED);
                         setPromoActive(false);
                         nextPromoIndex();
                         Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id512_Perform_Action_Promo);
                            AnalyticsManager.instance.RegisterEvent("Transaction", "Perform Promo Action", PromoType.REMOVE_ADS.ToString());
                 });
                break;
        }
    }

    /// <summary>
    /// Fetches first, then asks the player. Only accepting sets the completion callback, shows the
    /// video under the hearts tag and relocks the promo cycle.
    /// </summary>
    void showHeartVideo(bool fromShop = false) {
        if (fromShop)
        {
            setPromoType(PromoType.HEART_VIDEO);
        }

        HZIncentivizedAd.fetch(Constants.HZ_HEARTS_TAG);
        Singleton<PopupManager>.Instance.showTextButtonPopup("msgVideoAdHeart", "btnYesVideoAd", "btnNoVideoAd",
            delegate()
            {
                selectCompleteEvent(new AdCompleteEvent(videoAdCompleted));
                Singleton<PopupManager>.Instance.avoidNextPopupClose();
                HZIncentivizedAd.show(Constants.HZ_HEARTS_TAG);
                Singleton<GuiController>.Instance.showBlackScreen(true);
                Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id512_Perform_Action_Promo);
                AnalyticsManager.instance.RegisterEvent("Transaction", "Perform Promo Action", Singleton<BKAdManager>.Instance.getPromoType().ToString());
                resetPromoCycle(RUNS_BETWEEN_VIDEO_WATCHED);
            }, delegate(){
                if (firstHeartPopUp) {
                    firstHeartPopUp = false;
                    ProfileManager.setData(ProfileData.showVideoAdFirstTime, 1, true);
                    ProfileManager.saveData(true);
                }
            });
    }

    /// <summary>
    /// Same flow as the heart video under the bananas tag, with no handler for declining.
    /// </summary>
    void showBananaVideo(bool fromShop = false) {
        if (fromShop)
        {
            setPromoType(PromoType.BANANA_VIDEO);
        }
        HZIncentivizedAd.fetch(Constants.HZ_BANANAS_TAG);
        Singleton<PopupManager>.Instance.showTextButtonPopup("msgVideoAdBanana", "btnYesVideoAd", "btnNoVideoAd",
            delegate()
            {
                selectCompleteEvent(new AdCompleteEvent(videoAdCompleted));
                Singleton<PopupManager>.Instance.avoidNextPopupClose();
                Singleton<GuiController>.Instance.showBlackScreen(true);
                HZIncentivizedAd.show(Constants.HZ_BANANAS_TAG);
                Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id512_Perform_Action_Promo);
                AnalyticsManager.instance.RegisterEvent("Transaction", "Perform Promo Action", Singleton<BKAdManager>.Instance.getPromoType().ToString());
                resetPromoCycle(RUNS_BETWEEN_VIDEO_WATCHED);
            });
    }

    /// <summary>
    /// Fetches and shows under the skip-mission tag; the given event runs on completion.
    /// </summary>
    public void showVideoAd(AdCompleteEvent completeEvent)
    {
        // Set before the fetch so the listener's complete result reaches this caller's event.
        selectCompleteEvent(completeEvent);
        HZIncentivizedAd.fetch(Constants.HZ_SKIP_MISSION_TAG);
        Singleton<PopupManager>.Instance.avoidNextPopupClose();
        Singleton<GuiController>.Instance.showBlackScreen(true);
        
    	HZIncentivizedShowOptions options = new HZIncentivizedShowOptions();
        options.Tag = Constants.HZ_SKIP_MISSION_TAG;
    
    	HZIncentivizedAd.ShowWithOptions(options);
    }
}
