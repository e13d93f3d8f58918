/*
 * Runs the pause menu shown during a run. On enable it fills three mission slots from the current
 * missions and shows the best score. It then reveals one "current amount" tab per cumulative
 * mission, one at a time with a short gap between them. The game clock is frozen while paused, so
 * every timer here runs on unscaled time in onUpdate, which also plays a three-step countdown
 * after Resume. Each button ignores clicks while tweens animate, starts an exit tween, and hands
 * control to goToNextMenu or OnRestartReady when the tween ends; Restart and Main Menu reset
 * missions and game state before that tween starts.
 */
using UnityEngine;

public class GuiPause : GuiMenuBase
{
	public UILabel pauseMissionComplete;
	public UILabel pauseBestDistance;

	public 	AudioClip pauseCounter2and3Sound;
	public 	AudioClip pauseCounter1Sound;
    
	private bool _isDuringCountDown = false;
	private float _countDownTimer = 0.0f;
    /// <summary>
    /// Gap in unscaled seconds between countdown sounds; since the first sound plays on click, the
    /// three sounds land at 0, 0.65 and 1.3 seconds.
    /// </summary>
    private const float _TIME_FOR_NEXT_COUNTDOWN_STEP = 0.65f;
	/// <summary>
	/// Only ever 3 or 2: at 3 the next step plays the 3-and-2 sound and drops to 2; at 2 it plays
	/// the final sound and ends the countdown.
	/// </summary>
	private int _countDownStep = 3;
    
	public  UIWidget missionBar1;
	public  UIWidget missionBar2;
	public  UIWidget missionBar3;
	public	UILabel missionText1;
	public	UILabel missionText2;
	public	UILabel missionText3;
	public	UISprite missionSprite1;
	public	UISprite missionSprite2;
	public	UISprite missionSprite3;

	public Animator barAnimator1;
	public Animator barAnimator2;
	public Animator barAnimator3;

	public UI2DSprite missionCheck1;
	public UI2DSprite missionCheck2;
	public UI2DSprite missionCheck3;
	
	public	UI2DSprite missionBanana1;
	public	UI2DSprite missionBanana2;
	public	UI2DSprite missionBanana3;

	public	UI2DSprite missionHeart1;
	public	UI2DSprite missionHeart2;
	public	UI2DSprite missionHeart3;

	public	UILabel missionPrize1;
	public	UILabel missionPrize2;
	public	UILabel missionPrize3;

	public 	UIWidget missionBG1;
	public 	UIWidget missionBG2;
	public 	UIWidget missionBG3;

	public	UIWidget missionCumulative1;
	public	UIWidget missionCumulative2;
	public	UIWidget missionCumulative3;

	public	UILabel missionCumulativeText1;
	public	UILabel missionCumulativeText2;
	public	UILabel missionCumulativeText3;
   
	public GameObject currentAmountTab1;
	public GameObject currentAmountTab2;
	public GameObject currentAmountTab3;

	public UILabel currentAmountTabText1;
	public UILabel currentAmountTabText2;
	public UILabel currentAmountTabText3;

	/// <summary>
	/// Indexed by mission slot, not by tab count, so entry i must be the tab animator for mission
	/// i.
	/// </summary>
	public Animator[] arrayAnimator;
	/// <summary>
	/// Number of cumulative missions found by initPauseScene; currentCumulativeTabs counts how many
	/// of their tabs have been triggered so far.
	/// </summary>
	private int totalCumulativeTabs;
	private int currentCumulativeTabs;
	private const float TIME_BETWEEN_TABS = 0.16666667f;

	/// <summary>
	/// Mission slot updateTabs is looking at; it can move one past the last slot after the final
	/// tab is triggered.
	/// </summary>
	private int _currentAnimationIndex;
	/// <summary>
	/// Seconds left before the next tab may open; onUpdate counts it down, and a tab is released
	/// once it goes negative.
	/// </summary>
	private float _startAnimationTime;
	private bool _tabsOpened;

	protected override void onAwake()
	{
		base.onAwake();
		// Caches the EndSpecial tweens, the type played when Resume is clicked.
		cacheTweensForType(tweenObjects, UITweener.MenuTweenType.EndSpecial);
	}

	protected override void onEnableActions()
	{
		initPauseScene();
		playTweens(UITweener.MenuTweenType.Begin, null, GuiController.MenuType.None);
		AnalyticsManager.instance.RegisterScreen("Pause");

	}

	//================================================================================
	#region non-interface actions
	
	protected override void onDisableActions()
	{

	}

	/// <summary>
	/// Called once per frame until _tabsOpened. Non-cumulative slots are skipped at once, and each
	/// cumulative slot waits for _startAnimationTime to drop below zero before firing its "in"
	/// trigger. Example with missions [plain, cumulative, cumulative]: slot 0 is skipped on the
	/// first frame, slot 1 opens about 0.5 s after enable, slot 2 one sixth of a second later, and
	/// on the next frame index 3 ≥ 2 sets _tabsOpened.
	/// </summary>
	private void updateTabs(){

		// The count check comes first, so once all tabs are triggered the mission array is not
		// indexed past its end.
		if(currentCumulativeTabs < totalCumulativeTabs && MissionManager.getCurrentMissions(false)[_currentAnimationIndex] is CumulativeMission){

			if(_startAnimationTime < 0){

				Animator animator = arrayAnimator[_currentAnimationIndex];
				animator.SetTrigger("in");
				currentCumulativeTabs++;

				// Restarts the gap so the next cumulative tab waits TIME_BETWEEN_TABS.
				_startAnimationTime = TIME_BETWEEN_TABS;
				_currentAnimationIndex ++;

			}

		}else if(_currentAnimationIndex >= MissionManager.getCurrentMissions(false).Length - 1){
				
			// Reached once all cumulative tabs are out and the index is at or past the last slot;
			// this stops further calls from onUpdate.
			_tabsOpened = true;

		}else{

			_currentAnimationIndex ++;

		}

	}

	protected override void onUpdate() 	// DT = 0 while in pause mode because timeScale = 0
	{
		base.onUpdate();

		// Unscaled time is needed because the pause freezes the scaled clock; otherwise neither
		// the tabs nor the countdown would progress.
		_startAnimationTime -= Time.unscaledDeltaTime;

		if(!_tabsOpened){
			updateTabs();
		}
 
		if(!_isDuringCountDown)
			return;

		_countDownTimer += Time.unscaledDeltaTime;
		if(_countDownTimer >= _TIME_FOR_NEXT_COUNTDOWN_STEP)
		{
			if(_countDownStep == 3)
			{
				playCounter3and2Sound();
				_countDownStep --;
			}
			else
			{
				playCounter1Sound();
				_isDuringCountDown = false;
			}

			// Reset after every step so each step waits a full 0.65 s.
			_countDownTimer = 0.0f;
		}

	}

	#endregion

	//================================================================================
	#region button response methods 

	public void onClickResume()
	{
		if(isAnimating())
			return;
		
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		
		FlurryUtil.Instance.logEvent(FlurryUtil.Event.id403_Continue);
		AnalyticsManager.instance.RegisterEvent("Ingame", "Continue Run", "403_Continue");
		// When the EndSpecial tweens finish, goToNextMenu unpauses the game and switches to the
		// HUD.
		playTweens(UITweener.MenuTweenType.EndSpecial, goToNextMenu, GuiController.MenuType.Hud);
        // Starts the countdown and plays its first sound now; onUpdate plays the other two.
        ResetCountDown(true);
		playCounter3and2Sound();
	}

	public override void goToNextMenu()
	{
		// Unpauses for every destination, the main menu included.
		GameLogic.Instance.Pause(false);

		// Game music resumes only when returning to the run; the main menu path skips it.
		if(_nextMenuType == GuiController.MenuType.Hud){
			MusicManager.Instance.resumeGameMusic();
		}

		GuiController.Instance.changeToMenu(_nextMenuType);		
	}

	public void onClickRestart()
	{
		if(isAnimating())
			return;
		
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);

		FlurryUtil.Instance.logEvent(FlurryUtil.Event.id402_Restart);
		AnalyticsManager.instance.RegisterEvent("Ingame", "Restart Run", "402_Restart");
		
		BKSocialManager.Instance.resetSocialElements();
		MissionManager.resetCurrentMissions();
		GuiController.Instance.restartGame(true, true); // update momentarily, before animation start. make sure the "next" run has the right values
		// OnRestartReady runs when the End tweens finish and closes the restart through the HUD.
		playTweens(UITweener.MenuTweenType.End, OnRestartReady, GuiController.MenuType.None);

		MissionManager.resetCurrentCumulativeMissionTempValues();

	}

	private void OnRestartReady()
	{
		GuiController.Instance.endRestartHud(true);
	}

	public void onClickMainMenu()
	{
		if(isAnimating())
			return;
		
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		BKSocialManager.Instance.resetSocialElements();
		MissionManager.resetCurrentMissions();
		GuiController.Instance.restartGame(false, true); // update momentarily, before animation start
		// When the End tweens finish, goToNextMenu unpauses and switches to the main menu, without
		// resuming game music.
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.MainMenu);

		MissionManager.resetCurrentCumulativeMissionTempValues();

	}
	#endregion

	//================================================================================
	#region helper methods


	private void initPauseScene()
	{
        SetTitle(Localization.Get("ctCurrentmissionPause"));
        // Clears any countdown left from an earlier resume, so a fresh pause starts silent.
        ResetCountDown(false);
		Mission[] missions = MissionManager.getCurrentMissions(false);
		// Half-second delay before the first cumulative tab opens.
		_startAnimationTime = 0.5f;


		totalCumulativeTabs = 0;
		currentCumulativeTabs = 0;
		_currentAnimationIndex = 0;

		_tabsOpened = false;

		// Hides all three amount tabs; updateTabs later triggers only the ones for cumulative
		// missions.
		currentAmountTab1.GetComponent<AnimatedAlpha>().alpha = 0f;
		currentAmountTab2.GetComponent<AnimatedAlpha>().alpha = 0f;
		currentAmountTab3.GetComponent<AnimatedAlpha>().alpha = 0f;

		for(int i=0; i<MissionManager.getCurrentMissions(false).Length; i++){

			CumulativeMission mission = MissionManager.getCurrentMissions(false)[i] as CumulativeMission;

			if(mission != null){

				totalCumulativeTabs ++;
				UILabel amountLabel = null;

				// Picks the amount label by slot; default covers slot 0 and any slot above 2,
				// which would reuse the first label.
				switch(i){

					default:
						amountLabel = currentAmountTabText1;
					break;

					case 1:
						amountLabel = currentAmountTabText2;
					break;

					case 2:
						amountLabel = currentAmountTabText3;
					break;

				}

				// Shows the linked stat's current value with a plus sign, so a value of 12 becomes
				// "+12".
				amountLabel.text = "+"+GameStats.getValue(mission._linkedStat);
			
			}

		}

		// Update BEST DISTANCE //
		pauseBestDistance.text = ProfileManager.getData(ProfileData.bestScore).ToString();
		
		// Hidden by default and shown below only if all three slots are empty.
		pauseMissionComplete.gameObject.SetActive(false);

		int activeMissions = 0;
				
		// init mission 1 //
		if(missions[0] != null)
		{

			// Slots 0 to 2 are read directly, so the mission array must hold at least three
			// entries. A null entry leaves that slot's widgets untouched and does not count as
			// active. Progress comes from the linked stat's value and getLeftValue.
			GuiMissions.initMissionData(missions[0],							//mission info
			                            missionBar1, 							//progress bar UI
			                            missionCumulative1, 				// cumulative UI
			                            missionBG1,						//mission bg UI
			                            missionSprite1, 					//mission image
			                            missionText1, 						//mission descriptor
			                            missionPrize1, 						//mission prize text
			                            missionBanana1, 					//mission banana sprite
			                            missionHeart1, 						//mission heart sprite
			                            missionCumulativeText1,     //mission cumulative text
			                            missionCheck1,           //mission check
				                        null,
				                        GameStats.getValue(missions[0]._linkedStat),
				                        missions[0].getLeftValue());

			activeMissions ++;

		}

		if(missions[1] != null)
		{
			GuiMissions.initMissionData(missions[1],							//mission info
			                            missionBar2, 							//progress bar UI
			                            missionCumulative2, 				// cumulative UI
			                            missionBG2,						//mission bg UI
			                            missionSprite2, 					//mission image
			                            missionText2, 						//mission descriptor
			                            missionPrize2, 						//mission prize text
			                            missionBanana2, 					//mission banana sprite
			                            missionHeart2, 						//mission heart sprite
			                            missionCumulativeText2,     //mission cumulative text
			                            missionCheck2,           //mission check
				                        null,
				                        GameStats.getValue(missions[1]._linkedStat),
				                        missions[1].getLeftValue());
			activeMissions ++;

		}

		if(missions[2] != null)
		{
			GuiMissions.initMissionData(missions[2],							//mission info
		                                missionBar3, 							//progress bar UI
		                                missionCumulative3, 				// cumulative UI
		                                missionBG3,						//mission bg UI
		                                missionSprite3, 					//mission image
		                                missionText3, 						//mission descriptor
		                                missionPrize3, 						//mission prize text
		                                missionBanana3, 					//mission banana sprite
		                                missionHeart3, 						//mission heart sprite
		                                missionCumulativeText3,     //mission cumulative text
		                                missionCheck3,           //mission check
			                            null,
			                            GameStats.getValue(missions[2]._linkedStat),
			                            missions[2].getLeftValue());
			activeMissions ++;		
		}

		// With no active mission, the mission-complete label is shown instead.
		if(activeMissions == 0)
		{

			pauseMissionComplete.gameObject.SetActive(true);
			
		}

	}
    
    /// <summary>
    /// Always rewinds the timer and step; the flag decides whether onUpdate starts counting.
    /// </summary>
    private void ResetCountDown(bool isStartingCountdown)
    {
        _isDuringCountDown = isStartingCountdown;
        _countDownTimer = 0.0f;
        _countDownStep = 3;
    }
    
    //================== SOUNDS ==================//
    private void playCounter3and2Sound()
	{
		SoundManager.Instance.playSound(pauseCounter2and3Sound, false);
	}
	private void playCounter1Sound()
	{
		SoundManager.Instance.playSound(pauseCounter1Sound, false);
	}
    
	#endregion
}
