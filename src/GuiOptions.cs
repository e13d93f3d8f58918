/*
 * Runs the options menu: mirrors saved sound, music, tutorial and cloud settings onto toggle
 * buttons when shown, and flips and saves them when tapped. The tutorial and cloud settings share
 * a three-state encoding where 0 means never set, 2 means on and 1 means off; an unset value is
 * written as 2 on first display. Restoring purchases subscribes two billing handlers, and each
 * restored item is applied through ShopManager. Every click handler first ignores input while menu
 * tweens are animating.
 */
using UnityEngine;


/**
 * Menu Options. Let player configure or give access to various options, like sound/music muting, manage cloud and credits.
 */
public class GuiOptions : GuiMenuBase 
{
	public UILabel _optionsCloudButton;
	public UILabel _optionsTutorialButton;
	
	public UIButtonToggle _toggleMusic;
	public UIButtonToggle _toggleSound;	
	public UIButtonToggle _toggleCloud;	
	public UIButtonToggle _toggleTutorial;
	
	protected override void onAwake() 
	{
		base.onAwake();
	
		 // The title is set once on awake, so it does not follow a language change made while this
		 // menu stays loaded.
		 SetTitle(Localization.Get("ctOptionsOptions"));

	}
	
	/**
	 * Actions done when gui is enabled
	 * \note Internal - users can't call this function.
	 */ 
	override protected void onEnableActions() 
	{
		// Entry tweens start before the toggles are synced, and both happen on each enable so the
		// buttons match saved data.
		playTweens(UITweener.MenuTweenType.Begin, null, GuiController.MenuType.None);
		toggleButtons();
		AnalyticsManager.instance.RegisterScreen ("Options");
	}

	private void toggleButtons()
	{

		// A stored 1 means muted and puts the toggle in its pressed state; any other value shows
		// it unpressed.
		if(ProfileManager.getData(ProfileData.soundMuted) == 1){
			_toggleSound.toggle = true;
			_toggleSound.SetState(UIButtonColor.State.Normal, true);
		}else{
			_toggleSound.toggle = false;
			_toggleSound.SetState(UIButtonColor.State.Normal, true);
		}

		if(ProfileManager.getData(ProfileData.musicMuted) == 1){
			_toggleMusic.toggle = true;
			_toggleMusic.SetState(UIButtonColor.State.Normal, true);
		}else{
			_toggleMusic.toggle = false;
			_toggleMusic.SetState(UIButtonColor.State.Normal, true);
		}

		int isTutorialEnabled = ProfileManager.getData(ProfileData.tutorialEnabled);
		// Example: a stored 0 is saved as 2, and because the local copy is still 0, which is not
		// 1, the toggle shows on with the "on" label.
		if (isTutorialEnabled == 0){
			ProfileManager.setData(ProfileData.tutorialEnabled, 2, true);
		}

		if(isTutorialEnabled != 1){
			_toggleTutorial.toggle = true;
			_toggleTutorial.SetState(UIButtonColor.State.Normal, true);
			_optionsTutorialButton.text = Localization.Get("btnTutorialonOptions");
		}else{
			_toggleTutorial.toggle = false;
			_toggleTutorial.SetState(UIButtonColor.State.Normal, true);
			_optionsTutorialButton.text = Localization.Get("btnTutorialoffOptions");
		}

		int cloudValue = ProfileManager.getData(ProfileData.cloudEnabled);
		// Same default rule as the tutorial setting: unset becomes 2 (on).
		if (cloudValue == 0){
			ProfileManager.setData(ProfileData.cloudEnabled, 2, true);
		}
		
		if(cloudValue != 1){
			_toggleCloud.toggle = true;
			_toggleCloud.SetState(UIButtonColor.State.Normal, true);
			_optionsCloudButton.text = Localization.Get("cloud_menu_button_on");
		}else{
			_toggleCloud.toggle = false;
			_toggleCloud.SetState(UIButtonColor.State.Normal, true);
			_optionsCloudButton.text = Localization.Get("cloud_menu_button_off");
		}
	}
	
	/**
	 * CLick credits
	 */ 
	public void onClickCredits() 
	{
		if (isAnimating()) return;

		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		// Credits opens only after the exit tweens finish.
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.Credits);
	}


	/**
	 * Click Tutorials.
	 */
	public void onClickTutorial()
	{
		if ( isAnimating() ) return;

		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		int isTutorialEnabled = ProfileManager.getData( ProfileData.tutorialEnabled );
		// Only 2 turns the tutorial off; 0, 1 or any other value turns it on as 2, and only that
		// path logs an analytics event.
		if( isTutorialEnabled == 2 )
		{
			isTutorialEnabled = 1;
			// In-game score tabs are shown while the tutorial is off and hidden while it is on.
			Singleton<BKSocialManager>.Instance.setShowIngameScoreTabs(true);
			_optionsTutorialButton.text = Localization.Get("btnTutorialoffOptions");
		}
		else
		{
			Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id202_TurnOn_Tutorial );
			AnalyticsManager.instance.RegisterEvent( "Flow", "Press Options Button", "202_TurnOn_Tutorial" );

			isTutorialEnabled = 2;
			Singleton<BKSocialManager>.Instance.setShowIngameScoreTabs(false);
			_optionsTutorialButton.text = Localization.Get("btnTutorialonOptions");
		}

		ProfileManager.setData( ProfileData.tutorialEnabled, isTutorialEnabled, true );
		// Saved immediately so the choice survives an app exit.
		ProfileManager.saveData(true);
	}


	/**
	 * Click more games button.
	 */
	public void onClickMoreGames()
	{
		if (isAnimating())
			return;
		 
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		Singleton<BKAdManager>.Instance.moreGames();

		Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id203_MoreGames );
		AnalyticsManager.instance.RegisterEvent( "Flow", "Press Options Button", "203_MoreGames" );
	}

	/**
	 * Click restore button.
	 */
	public void onClickRestore()
	{
		if (isAnimating())
			return;

		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		// Handlers are attached before the restore starts so that items reported during it are not
		// missed.
		Unibiller.onTransactionsRestored += restorePurchasesCallback;
		Unibiller.onPurchaseComplete += onPurchasesCompleteCallback;
		Unibiller.restoreTransactions();
	
		Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id204_Restore_Purchase );
		AnalyticsManager.instance.RegisterEvent( "Flow", "Press Options Button", "204_Restore_Purchase" );
	}

	/**
	 * Click cloud.
	 */
	public void onClickCloud()
	{
		if (isAnimating())
		{		
			return;
		}
		
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
	

		int cloudValue = ProfileManager.getData(ProfileData.cloudEnabled);
		// Only 2 switches cloud off to 1; any other value switches it on to 2.
		if(cloudValue == 2)
		{
			cloudValue = 1;
			Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id206_CloudOff );
			AnalyticsManager.instance.RegisterEvent( "Flow", "Press Options Button", "206_CloudOff" );
			_optionsCloudButton.text = Localization.Get("cloud_menu_button_off");
		}
		else
		{
			cloudValue = 2;
			Singleton<FlurryUtil>.Instance.logEvent( FlurryUtil.Event.id205_CloudOn );
			AnalyticsManager.instance.RegisterEvent( "Flow", "Press Options Button", "205_CloudOn" );
			_optionsCloudButton.text = Localization.Get("cloud_menu_button_on");
			// When turning cloud on, loads the save snapshot if already signed in, otherwise
			// starts sign-in.
			if(Singleton<BKSocialManager>.Instance.isAuthenticated()){	
				Prime31.PlayGameServices.loadSnapshot("BKSave");
			}else{
				Singleton<BKSocialManager>.Instance.authenticate();
			}
		}
		
		ProfileManager.setData(ProfileData.cloudEnabled, cloudValue, true);
		ProfileManager.saveData( false );
	}

	/**
	 * Click mute/unmute sound
	 */
	public void onClickSound() 
	{
		//invalid touch while animating
		if (isAnimating()) return;
	
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		// The audio change and the stored flag are flipped separately; the flag goes to 1 if it
		// was not 1, and to 0 if it was.
		Singleton<SoundManager>.Instance.muteUnmuteSound();

		ProfileManager.setData(ProfileData.soundMuted, ProfileManager.getData(ProfileData.soundMuted) == 1 ? 0 : 1, true);
		ProfileManager.saveData(true);
	}
	
	/**
	 * Click mute/unmute music
	 */
	public void onClickMusic() 
	{
		//invalid touch while animating
		if (isAnimating()) return;
		
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
		
		Singleton<MusicManager>.Instance.muteUnmuteMusic();

		ProfileManager.setData(ProfileData.musicMuted, ProfileManager.getData(ProfileData.musicMuted) == 1 ? 0 : 1, true);
		ProfileManager.saveData(true);
	}

	void restorePurchasesCallback( bool response )
	{
		if (response)
		{
			// Both handlers are removed only on a successful restore; after a failed one they stay
			// subscribed.
			Unibiller.onTransactionsRestored -= restorePurchasesCallback;
			Unibiller.onPurchaseComplete -= onPurchasesCompleteCallback;
		}
	}

	void onPurchasesCompleteCallback( PurchasableItem item )
	{
		// Each restored item is applied by its name.
		Singleton<ShopManager>.Instance.applyPurchaseOfIAPNamed( item.name );
	}
	
	/**
	 * Click Back Button. Return to Main Menu
	 */
	public override void onPressBackButton() 
	{
		if (isAnimating()) return;
		
		// Back always returns to the main menu after the exit tweens.
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.MainMenu);
	}
}
