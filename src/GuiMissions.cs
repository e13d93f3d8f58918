/*
 * Drives the missions screen: it fills three mission slots from MissionManager, shows the current
 * reward and eases a progress bar toward the reward progress every frame. When the previous menu
 * was Revive, NoGoldenHearts or Hud, onUpdate also runs a timed sequence over the slots. In that
 * sequence, cumulative tabs slide in, their "+N" gains count down into the "left" totals, the tabs
 * slide out, and then slots whose mission reports isNotResolved() get a "start" trigger one after
 * another before the continue button appears. Three flags and one shared countdown,
 * _startAnimationTime, drive the sequence, and each stage change reloads the countdown from the
 * public timing fields. Skip buttons allow one skip paid by a video ad per 86400 seconds, and
 * otherwise open a separate skip popup.
 */
using UnityEngine;
using System;

public class GuiMissions : GuiMenuBase {

	/// <summary>
	/// Default in seconds for the stage timers and for the shared countdown.
	/// </summary>
	private const float TIME_START_ANIM = 1f;
	public UILabel missionCompletedText;
	/// <summary>
	/// One animator per slot, indexed like the missions; it receives the "in", "out" and "start"
	/// triggers.
	/// </summary>
	public Animator[] arrayAnimator;
	public GameObjectThrower BananaThrower;
	/// <summary>
	/// Slot index (0 to 2) the current stage is working on; stages push it one past the last slot
	/// before they hand over.
	/// </summary>
	private int _currentAnimationIndex;
	/// <summary>
	/// Together with the two flags below, records which stages have finished; updateTabs picks the
	/// next stage from all three.
	/// </summary>
	private bool _tabsOpened = false;
	private bool _tabsClosed = false;
	private bool _tabsAnimated = false;
	/// <summary>
	/// Set once the last slot has been handled in animateCompleteMissions, which then does nothing
	/// until initMissionCompletedFlow clears it.
	/// </summary>
	private bool _missionsResolved = false;

	public GuiSkipPopup skipPopup;
	public GameObject continueButton;

	/// <summary>
	/// Progress fraction shown on the reward bar (0 to 1, drawn as 0 to 100 percent), eased toward
	/// desiredMissionProgress by updateRewardFill.
	/// </summary>
	private float currentMissionProgress = 0;

	/// <summary>
	/// Shared by all instances; while true, the back and skip buttons ignore presses. It is set
	/// when a skip ad completes.
	/// </summary>
	public static bool animating = false;

	/// <summary>
	/// Indexed by RewardObjects.
	/// </summary>
	public GameObject[] rewards;
	public UILabel nextRewardTitle;
	public UILabel rewardTitle;
	public UILabel rewardFillPercentText;
	public UILabel rewardPercentText;
	public UIPanel rewardFill;

	public UIWidget missionBar1;
	public UIWidget missionBar2;
	public UIWidget missionBar3;
	public UILabel missionText1;
	public UILabel missionText2;
	public UILabel missionText3;
	public UISprite missionSprite1;
	public UISprite missionSprite2;
	public UISprite missionSprite3;
	public Animator barAnimator1;
	public Animator barAnimator2;
	public Animator barAnimator3;
	public UI2DSprite missionCheck1;
	public UI2DSprite missionCheck2;
	public UI2DSprite missionCheck3;
	public UI2DSprite missionBanana1;
	public UI2DSprite missionBanana2;
	public UI2DSprite missionBanana3;
	public UI2DSprite missionHeart1;
	public UI2DSprite missionHeart2;
	public UI2DSprite missionHeart3;
	public UILabel missionPrize1;
	public UILabel missionPrize2;
	public UILabel missionPrize3;
	public UIWidget missionBG1;
	public UIWidget missionBG2;
	public UIWidget missionBG3;
	public UIWidget missionCumulative1;
	public UIWidget missionCumulative2;
	public UIWidget missionCumulative3;
	public UILabel missionCumulativeText1;
	public UILabel missionCumulativeText2;
	public UILabel missionCumulativeText3;
	public GameObject skipButton1;
	public GameObject skipButton2;
	public GameObject skipButton3;
	public GameObject currentAmountTab1;
	public GameObject currentAmountTab2;
	public GameObject currentAmountTab3;

	public UILabel currentAmountTabText1;
	public UILabel currentAmountTabText2;
	public UILabel currentAmountTabText3;

	/// <summary>
	/// Per-slot gain of each mission's linked stat, read in initMissionCompletedFlow and counted
	/// down in updateTabsValues; zeroed once the tabs close.
	/// </summary>
	private int tempMissionIncrease1;
	private int tempMissionIncrease2;
	private int tempMissionIncrease3;

	/// <summary>
	/// Per-slot amount left on each mission, read before stats are committed; the counted-down
	/// "left" labels start from these.
	/// </summary>
	private int tempMissionValue1;
	private int tempMissionValue2;
	private int tempMissionValue3;
	
	/// <summary>
	/// Fraction (0 to 1) of the current tab's gain already moved into its "left" label.
	/// </summary>
	private float currentTabValueFactor = 0;
	/// <summary>
	/// Reward index last drawn by updateTitleBar; starting at -1 makes the first call draw the
	/// reward.
	/// </summary>
	int currentRewardIndex = -1;

	public GameObject flyObject;

	/// <summary>
	/// Stage delays in seconds, loaded into _startAnimationTime at stage changes.
	/// timeToConsumeTabValue is a rate instead: factor per second, so a value of 1 drains a tab in
	/// about one second.
	/// </summary>
	public float timeToTabIn = TIME_START_ANIM; 
	public float timeToTabAnimate = TIME_START_ANIM;  
	public float timeToTabOut = TIME_START_ANIM;
	public float timeToConsumeTabValue = TIME_START_ANIM;
	public float timeBetweenTabs = 1F / 3F; 
	public float timeToResolution = 2f; 
	public float timeBetweenResolution = 2f; 
	
	private float _startAnimationTime = TIME_START_ANIM;

	/// <summary>
	/// Number of cumulative missions among the slots, and how many of them the current stage has
	/// handled so far.
	/// </summary>
	private int totalCumulativeTabs = 0;
	private int currentCumulativeTabs = 0;

	/// <summary>
	/// Indexes into the rewards array; hat, parachute and utility rewards share ShopItem.
	/// </summary>
	public enum RewardObjects
	{
		BananaReward, HeartReward, MultiplierReward, ShopItem, MAX
	}
	
	/// <summary>
	/// Per-slot flags, cleared when the completion flow starts.
	/// </summary>
	bool[] _missionTmpState = new bool[3];
	/// <summary>
	/// Static, so setDesiredMissionPercent can change the bar target from anywhere; updateTitleBar
	/// sets it to 0 when the reward changes.
	/// </summary>
	private static float desiredMissionProgress = 0;

	private static string leftText;

	/// <summary>
	/// Looks up the localized "left" word once and reuses it on later calls.
	/// </summary>
	private static string getLeftText() {
		if (leftText == null) {
			leftText = Localization.Get ("txtLeft");
		}
		return leftText;
	}

	/// <summary>
	/// The analytics event and the screen name depend on whether the previous menu was a gameplay
	/// one.
	/// </summary>
	protected override void onEnableActions(){

		if (IsComingFromGameplayMenu())
		{
			Singleton<GuiController>.Instance.showButtonsInfoBar(false);
			Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.Missions_Resolution);	
			AnalyticsManager.instance.RegisterScreen("Missions Resoluition");
		}
		else
		{
			Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.Missions);
			AnalyticsManager.instance.RegisterScreen("Missions");
		}
		showContinueButton(false);

		// Runs while both progress values still hold what the previous showing left, before they
		// are reset below.
		updateRewardFill();
		
		initMissionData();
		updateTitleBar();

		// Starting from 0 makes the bar fill up from empty over the next frames. This assignment
		// comes after updateTitleBar, so it overrides the 0 that updateTitleBar sets on a reward
		// change.
		currentMissionProgress = 0;
		desiredMissionProgress = Singleton<RewardManager>.Instance.getRewardProgress();
		
		playTweens(UITweener.MenuTweenType.Begin, OnInitReady, GuiController.MenuType.None);
		
	}
	
	void OnInitReady(){
		
	}
	/// <summary>
	/// Redraws the reward header only when RewardManager's current index differs from the one last
	/// drawn. onUpdate calls it every frame, so a reward change while the screen is open is picked
	/// up. It hides every reward object and then shows the one that matches the reward type.
	/// </summary>
	void updateTitleBar()
	{
		if( currentRewardIndex == Singleton<RewardManager>.Instance.getCurrentRewardIndex() )
			return;
		
		GuiMissions.setDesiredMissionPercent( 0 );

		currentRewardIndex = Singleton<RewardManager>.Instance.getCurrentRewardIndex();

		RewardManager.Reward r = Singleton<RewardManager>.Instance.getCurrentReward();

		for( int i=0 ; i<rewards.Length ; i++ )
		{
			rewards[i].SetActive(false);
		}

		switch( r.type )
		{
			case RewardManager.RewardType.Banana:
				rewardTitle.text = "+" + r.amount + " " + Localization.Get("ctRewardBananas");
				rewards[(int)RewardObjects.BananaReward].SetActive(true);
				rewards[(int)RewardObjects.BananaReward].GetComponentInChildren<UILabel>().text = "+" + r.amount;
				break;
			case RewardManager.RewardType.GoldenHeart:
				// Uses the plural key for amounts above 1 and the singular key otherwise, e.g.
				// amount 1 gives "+1 " followed by the singular text.
				rewardTitle.text = "+" + r.amount + " " + ((r.amount>1)?Localization.Get("ctRewardGoldenHearts"):Localization.Get("txtRewardSingularGoldenHeart"));
				rewards[(int)RewardObjects.HeartReward].SetActive(true);
				rewards[(int)RewardObjects.HeartReward].GetComponentInChildren<UILabel>().text = "+" + r.amount;
				break;
			case RewardManager.RewardType.Multiplier:
				rewardTitle.text = "x" + r.amount  + " " + Localization.Get("ctRewardMultiplier");
				rewards[(int)RewardObjects.MultiplierReward].SetActive(true);
				// Includes inactive children; the label named "MultiplierText" gets the factor,
				// e.g. "x2", and the one named "Text" gets "Scores".
				foreach( UILabel label in rewards[(int)RewardObjects.MultiplierReward].GetComponentsInChildren<UILabel>(true) )
				{
					if( label.name == "MultiplierText" )
						label.text = "x"+r.amount;
					else if( label.name == "Text" )
						label.text = "Scores";
				}
				break;
			case RewardManager.RewardType.HatUnlock:
				Hat hat = Singleton<ShopManager>.Instance.getHat((Hats) r.data );
				rewardTitle.text = Localization.Get( hat.title );
				rewards[(int)RewardObjects.ShopItem].SetActive(true);
				// The shop item object holds one sprite per icon; only the sprite whose 2D sprite
				// name matches the hat's icon name stays active.
				foreach (UI2DSprite sprite in rewards[(int)RewardObjects.ShopItem].GetComponentsInChildren<UI2DSprite>(true))
				{
					if( sprite.sprite2D.name == hat.iconSpriteName )
						sprite.gameObject.SetActive( true );
					else
						sprite.gameObject.SetActive( false );
				}
				rewards[(int)RewardObjects.ShopItem].GetComponentInChildren<UILabel>().text = string.Empty;
				break;
			case RewardManager.RewardType.ParachuteUnlock:
				Parachute parachute = Singleton<ShopManager>.Instance.getParachute( (Parachutes) r.data );
				rewardTitle.text = Localization.Get( parachute.title );
				rewards[(int)RewardObjects.ShopItem].SetActive(true);
				foreach( UI2DSprite sprite in rewards[(int)RewardObjects.ShopItem].GetComponentsInChildren<UI2DSprite>(true) )
				{
					if( sprite.sprite2D.name == parachute.iconSpriteName )
						sprite.gameObject.SetActive( true );
					else
						sprite.gameObject.SetActive( false );
				}
				rewards[(int)RewardObjects.ShopItem].GetComponentInChildren<UILabel>().text = string.Empty;
				break;
			case RewardManager.RewardType.Utility:
				// If the item is not a Utility, nothing is shown and the title keeps its previous
				// text, since every reward object was hidden above.
				Utility utility = Singleton<ShopManager>.Instance.getItem( (ShopManager.Items) r.data ) as Utility;
				if( utility != null )
				{
					rewardTitle.text = "+"+r.amount + " "+Localization.Get( utility.title );
					rewards[(int)RewardObjects.ShopItem].SetActive(true);
					foreach( UI2DSprite sprite in rewards[(int)RewardObjects.ShopItem].GetComponentsInChildren<UI2DSprite>(true) )
					{
						if( sprite.sprite2D.name == utility.iconSpriteName )
							sprite.gameObject.SetActive( true );
						else
							sprite.gameObject.SetActive( false );
					}
					rewards[(int)RewardObjects.ShopItem].GetComponentInChildren<UILabel>().text = "+"+r.amount;
				}
				break;
		}
	}

	public static void setDesiredMissionPercent( float percent )
	{
		desiredMissionProgress = percent;
	}

	/// <summary>
	/// Moves currentMissionProgress a tenth of the remaining distance toward the target on each
	/// call. From 0 toward 0.5 it reads 0.05, then 0.095, then about 0.136. Both percent labels
	/// show the rounded value.
	/// </summary>
	void updateRewardFill()
	{
		if( rewardFill != null )
		{
			UI2DSprite sprite = rewardFill.GetComponentInChildren<UI2DSprite>();
			if( sprite != null )
			{
				Vector2 desiredFillSize = sprite.localSize;
				currentMissionProgress += (desiredMissionProgress-currentMissionProgress)*0.1f;
				
				float percent = currentMissionProgress*100;
				
				// Clips the panel to the given percent of the sprite's size, filling from the
				// left.
				BKUtils.setUIPanelFill( rewardFill , desiredFillSize.x , desiredFillSize.y , percent , BKUtils.FillDirection.LEFT );
				rewardFillPercentText.text = System.Math.Round(percent) + "% " + Localization.Get( "ctRewardDone" );
				rewardPercentText.text = System.Math.Round(percent) + "% " + Localization.Get( "ctRewardDone" );

				Vector3 panelLocalPos = rewardFill.transform.localPosition;
				Vector2 fullSize = rewardFill.GetViewSize();
				// Places flyObject at the moving edge of the fill: half the sprite width left of
				// the panel's position, plus the panel's current view width.
				flyObject.transform.localPosition = new Vector3( panelLocalPos.x - desiredFillSize.x/2 + fullSize.x, panelLocalPos.y, panelLocalPos.z );
			}
		}

	}
	protected override void onDisableActions()
	{

	}

	/// <summary>
	/// Resets the sequence state and rebuilds the three slots. Gains and left values are read
	/// first, because the tab labels and slot texts below use them.
	/// </summary>
	private void initMissionData()
	{
		_startAnimationTime = timeToTabIn;
		this._tabsOpened = this._tabsAnimated = this._tabsClosed = false;
		this.totalCumulativeTabs = 0;
		this.currentCumulativeTabs = 0;
		this._currentAnimationIndex = 0;
		// Tabs start invisible; their animators bring them in later.
		currentAmountTab1.GetComponent<AnimatedAlpha>().alpha = 0;
		currentAmountTab2.GetComponent<AnimatedAlpha>().alpha = 0;
		currentAmountTab3.GetComponent<AnimatedAlpha>().alpha = 0;

		if (IsComingFromGameplayMenu()) {
						initMissionCompletedFlow ();
				} else {
						// Outside the completion flow no gains are read, so only the left values
						// are refreshed; an empty slot gives 0.
						tempMissionValue1 = MissionManager.getCurrentMissions (true) [0]?.getLeftValue () ?? 0;
						tempMissionValue2 = MissionManager.getCurrentMissions (true) [1]?.getLeftValue () ?? 0;
						tempMissionValue3 = MissionManager.getCurrentMissions (true) [2]?.getLeftValue () ?? 0;
				}

		// Counts the cumulative slots for the tab stages and writes each slot's gain into its tab,
		// e.g. a gain of 40 gives "+40".
		for (int i = 0; i < MissionManager.getCurrentMissions(true).Length; i++) {
			if (MissionManager.getCurrentMissions(true)[i] is CumulativeMission) {
				this.totalCumulativeTabs++;
				int increase = 0;
				UILabel lab = null;

				switch (i) {
				// Any index other than 1 and 2 uses the first tab.
				default:
				case 0:
					lab = currentAmountTabText1;
					increase = this.tempMissionIncrease1;
					break;
				case 1:
					lab = currentAmountTabText2;
					increase = this.tempMissionIncrease2;
					break;
				case 2:
					lab = currentAmountTabText3;
					increase = this.tempMissionIncrease3;
					break;
				}

				lab.text = "+" + increase;
			}
		}

		// The slots show getCurrentMissions(true) on the main menu and getCurrentMissions(false)
		// elsewhere, while the tab counting above always uses true.
		Mission[] missions;
		if( Singleton<GameLogic>.Instance.isOnMainMenu() )
			missions = MissionManager.getCurrentMissions(true);
		else
			missions = MissionManager.getCurrentMissions(false);

		// Bars are hidden first and shown again only for non-null slots; with all three slots
		// null, the completed text is shown instead.
		missionBar1.gameObject.SetActive(false);
		missionBar2.gameObject.SetActive(false);
		missionBar3.gameObject.SetActive(false);
		missionCompletedText.gameObject.SetActive (false);

		int validMissions = 0;

		if( missions[0] != null )
		{
			initMissionData( missions[0] , missionBar1 , missionCumulative1 , missionBG1 , missionSprite1 , missionText1 , 
			                missionPrize1 , missionBanana1 , missionHeart1 , missionCumulativeText1 , missionCheck1 , skipButton1 , tempMissionIncrease1 , tempMissionValue1 );
			validMissions++;
		}
		if( missions[1] != null )
		{
			initMissionData( missions[1] , missionBar2 , missionCumulative2 , missionBG2 , missionSprite2 , missionText2 , 
			                missionPrize2 , missionBanana2 , missionHeart2 , missionCumulativeText2 , missionCheck2 , skipButton2, tempMissionIncrease2 , tempMissionValue2  );
			validMissions++;
		}
		if( missions[2] != null )
		{
			initMissionData( missions[2] , missionBar3 , missionCumulative3 , missionBG3 , missionSprite3 , missionText3 , 
			                missionPrize3 , missionBanana3 , missionHeart3 , missionCumulativeText3 , missionCheck3 , skipButton3, tempMissionIncrease3 , tempMissionValue3 );
			validMissions++;
		}

		if (validMissions == 0) {
			missionCompletedText.gameObject.SetActive(true);
		}

		// Restores full opacity, undoing changeMission's hiding of an emptied slot.
		missionBar1.alpha = 1;
		missionBar2.alpha = 1;
		missionBar3.alpha = 1;
	}

	/// <summary>
	/// Fills one slot's widgets from a mission; it is static and takes every widget as a parameter.
	/// Cumulative missions get the cumulative background and a "N left" line built from
	/// tempValueLeft. Other missions get the plain background and a coloured "in one run" line
	/// above the title.
	/// </summary>
	public static void initMissionData( Mission mission , UIWidget missionBar , UIWidget missionCumulativeBG , UIWidget missionBG , UISprite missionSprite , UILabel missionText ,
	                                   UILabel missionPrize , UI2DSprite missionBanana , UI2DSprite missionHeart , UILabel missionCumulativeText , UI2DSprite missionCheck , GameObject skipButton, int tempValueIncrease,int tempValueLeft )
	{
		missionBar.gameObject.SetActive(true);

		if( mission is CumulativeMission )
		{
			missionCumulativeBG.gameObject.SetActive(true);
			missionBG.gameObject.SetActive(false);
			
			missionText.transform.localPosition = new Vector2(-39.99992f,8.89f);
			missionCumulativeText.text = tempValueLeft + " " + getLeftText();
			missionText.text = Localization.Get( mission._titleTextKey );
			missionText.gameObject.transform.localPosition = new Vector3(-20,10,0);
			missionText.SetDimensions(440,80);
		}
		else
		{
			missionCumulativeBG.gameObject.SetActive(false);
			missionBG.gameObject.SetActive(true);
			
			missionText.transform.localPosition = new Vector2(-39.99992f,-1.000061f);
			// The [ffef74]...[-] markup colours only the first line of the label.
			missionText.text = "[ffef74]" + Localization.Get( "txtInOneRun") + "[-]\n" + Localization.Get( mission._titleTextKey );
			missionText.gameObject.transform.localPosition = new Vector3(-20,-5,0);
			missionText.SetDimensions(440,100);
		}
		if (skipButton != null) {
			// Shown only when the mission does not report isNotResolved().
			skipButton.SetActive (!mission.isNotResolved());
		}
		missionSprite.spriteName = mission._imageURL;
		
		// The check mark is shown when the status is NotResolved and hidden for any other status.
		if( mission._status == MissionStatus.NotResolved )
		{
			missionCheck.gameObject.SetActive(true);
		}
		else
		{
			missionCheck.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the post-run sequence. Per-slot gains and left values are read before
	/// GuiController.commitStats runs, so they reflect the stats as they stood before that call.
	/// </summary>
	private void initMissionCompletedFlow()
	{
				for (int i = 0; i < _missionTmpState.Length; i++) {
						_missionTmpState [i] = false;
				}

				_startAnimationTime = timeToTabIn;
				_currentAnimationIndex = 0;

				_missionsResolved = false;
		
		
				Singleton<MusicManager>.Instance.playMenuLoop ();

				this.tempMissionIncrease1 = GameStats.getValue (MissionManager.getCurrentMissions (true) [0]._linkedStat);
				this.tempMissionIncrease2 = GameStats.getValue (MissionManager.getCurrentMissions (true) [1]._linkedStat);
				this.tempMissionIncrease3 = GameStats.getValue (MissionManager.getCurrentMissions (true) [2]._linkedStat);

				this.tempMissionValue1 = MissionManager.getCurrentMissions (true) [0].getLeftValue ();
				this.tempMissionValue2 = MissionManager.getCurrentMissions (true) [1].getLeftValue ();
				this.tempMissionValue3 = MissionManager.getCurrentMissions (true) [2].getLeftValue ();
		
				Singleton<GuiController>.Instance.commitStats ();
	}
	
	protected override void onUpdate(){
		
		// Uses unscaled time, so the sequence keeps running while the game's time scale is 0.
		this._startAnimationTime -= Time.unscaledDeltaTime;
		base.onUpdate ();
		updateRewardFill();
		if (IsComingFromGameplayMenu()) {
			updateTabs();
		}
		updateTitleBar();
	}

	/// <summary>
	/// Chooses the stage from the three flags, which this class only sets in order: opened, then
	/// animated, then closed.
	/// </summary>
	private void updateTabs(){
		if (!this._tabsOpened && !this._tabsAnimated && !this._tabsClosed) {
			this.updateTabsIn ();
		}
		else if (this._tabsOpened && !this._tabsAnimated && !this._tabsClosed) {
			this.updateTabsValues ();
		}
		else if (this._tabsOpened && this._tabsAnimated && !this._tabsClosed) {
			this.updateTabsOut();
		}
		else if (this._tabsOpened && this._tabsAnimated && this._tabsClosed) {
			this.animateCompleteMissions();
		}
	}
	
	/// <summary>
	/// Opens cumulative tabs one per timer expiry and steps past other slots one per frame. With
	/// slots [cumulative, single-run, cumulative], slot 0 opens, slot 1 is passed, and slot 2 opens
	/// after timeBetweenTabs. Index 3 then passes the end check, and the stage ends with the timer
	/// set to timeToTabAnimate.
	/// </summary>
	private void updateTabsIn () {
		Animator an;
		// The count is checked first so that, once every cumulative tab is open, the mission array
		// is not read past its end.
		if (this.currentCumulativeTabs < this.totalCumulativeTabs && MissionManager.getCurrentMissions(true)[this._currentAnimationIndex] is CumulativeMission) {
			if (this._startAnimationTime < 0.0f ) {
				an = this.arrayAnimator[this._currentAnimationIndex];
				an.SetTrigger("in");
				this.currentCumulativeTabs++;
				this._startAnimationTime = this.timeBetweenTabs;
				_currentAnimationIndex++;
			}
		}
		else if (this._currentAnimationIndex >= MissionManager.getCurrentMissions(true).Length - 1) {
			this._tabsOpened = true;
			this.currentCumulativeTabs = 0;
			this._currentAnimationIndex = 0;
			this._startAnimationTime = this.timeToTabAnimate;
		}
		else {
			this._currentAnimationIndex++;
		}
	}
	
	/// <summary>
	/// Counts each cumulative tab's gain down into its "left" label, one tab at a time. Once the
	/// index runs past the last slot, it commits the missions' temporary cumulative values.
	/// </summary>
	private void updateTabsValues () {
		if (this._currentAnimationIndex >= 0 && this._currentAnimationIndex < MissionManager.getCurrentMissions(true).Length) {
			UILabel lab = null;
			UILabel valueLabel = null;
			int value = 0;
			int valueLeft = 0;
			CumulativeMission cumulativeMission = MissionManager.getCurrentMissions(true)[this._currentAnimationIndex] as CumulativeMission;
			if (cumulativeMission != null && this.currentCumulativeTabs < this.totalCumulativeTabs) {
				switch (this._currentAnimationIndex) {
				case 0:
					lab = this.missionCumulativeText1;
					valueLabel = this.currentAmountTabText1;
					value = tempMissionIncrease1;
					valueLeft = tempMissionValue1;
					break;
				case 1:
					lab = this.missionCumulativeText2;
					valueLabel = this.currentAmountTabText2;
					value = tempMissionIncrease2;
					valueLeft = tempMissionValue2;
					break;
				case 2:
					lab = this.missionCumulativeText3;
					value = tempMissionIncrease3;
					valueLabel = this.currentAmountTabText3;
					valueLeft = tempMissionValue3;
					break;
				}

				if (this._startAnimationTime < 0.0f) {
					if( currentTabValueFactor >= 1 ) {
						this.currentCumulativeTabs++;
						this._startAnimationTime = this.timeBetweenTabs;
						_currentAnimationIndex++;
						
						currentTabValueFactor = 0;
						
						// When a tab finishes, its label shows the mission's own left value
						// instead of the counted one.
						lab.text = string.Empty + cumulativeMission.getLeftValue()+" "+getLeftText();
						valueLabel.text = "+0";
					}
					else
					{
						// A zero gain finishes at once; otherwise the factor grows by
						// timeToConsumeTabValue per second.
						if( value == 0 )
							currentTabValueFactor+=1;
						else
							currentTabValueFactor += this.timeToConsumeTabValue * Time.unscaledDeltaTime;
							
						// Example: valueLeft 100 and value 40 at factor 0.5 show "60 left"...
						// rather "80 left" is wrong here; 100 minus 20 gives "80 left" and the tab
						// shows "+20", and both values are clamped at 0.
						lab.text = string.Empty + Mathf.Max( (valueLeft - (int)(value*currentTabValueFactor)),0)+" "+getLeftText();
						valueLabel.text = "+" + Mathf.Max((value - (int)(value*currentTabValueFactor)),0);
					}
				}
			}
			else {
				// A slot that is not cumulative is stepped over without counting as a tab.
				if (cumulativeMission != null)
					this.currentCumulativeTabs++;
				// Either way, the next slot is reached after timeBetweenTabs, and the factor is
				// reset.
				this._startAnimationTime = this.timeBetweenTabs;
				_currentAnimationIndex++;
				
				currentTabValueFactor = 0;
			}
		}
		else if (this._currentAnimationIndex >= MissionManager.getCurrentMissions(true).Length - 1) {
			this._tabsOpened = true;
			this._currentAnimationIndex = -1;
			this._tabsAnimated = true;
			this.currentCumulativeTabs = 0;
			this._currentAnimationIndex = 0;
			this._startAnimationTime = this.timeToTabOut;

			// Runs once per sequence, after every tab has finished counting.
			MissionManager.commitCurrentCumulativeMissionTempValues();
		}
		else {
			this._currentAnimationIndex++;
		}
	}

	/// <summary>
	/// Mirrors updateTabsIn with the "out" trigger. When it finishes, the gains are zeroed and the
	/// resolution stage waits timeToResolution.
	/// </summary>
	private void updateTabsOut () {
		if (this.currentCumulativeTabs < this.totalCumulativeTabs && MissionManager.getCurrentMissions(true)[this._currentAnimationIndex] is CumulativeMission) {
			if (this._startAnimationTime < 0.0f ) {
				Animator an = this.arrayAnimator[this._currentAnimationIndex];
				an.SetTrigger("out");
				this.currentCumulativeTabs++;
				this._startAnimationTime = this.timeBetweenTabs;
				_currentAnimationIndex++;
			}
		}
		else if (this._currentAnimationIndex >= MissionManager.getCurrentMissions(true).Length - 1) {
			this._tabsClosed = true;
			_startAnimationTime = this.timeToResolution;
			_currentAnimationIndex = 0;
			this.tempMissionIncrease1 = 0;
			this.tempMissionIncrease2 = 0;
			this.tempMissionIncrease3 = 0;			
		}
		else {
			this._currentAnimationIndex++;
		}
	}
	
	/// <summary>
	/// Handles one slot per expiry of the countdown. A slot whose mission reports isNotResolved()
	/// gets the "start" trigger and a wait of timeBetweenResolution; any other slot is passed and
	/// the next slot is handled on the next frame. Past the last slot, the continue button appears
	/// and the flag makes further calls return at once.
	/// </summary>
	private void animateCompleteMissions (){
		
		if (_missionsResolved )
			return;
		
		if (_startAnimationTime <= 0.0f){
			if (_currentAnimationIndex > MissionManager.getCurrentMissions(true).Length - 1) {
				continueButton.SetActive( true );
				_missionsResolved = true;
			}else{
				if( MissionManager.getCurrentMissions(true)[this._currentAnimationIndex].isNotResolved() )
				{
					Animator an = arrayAnimator[_currentAnimationIndex];
					an.SetTrigger("start");
					_startAnimationTime = timeBetweenResolution;
				}
				
				_currentAnimationIndex ++;
			}				
		}
	}

	/// <summary>
	/// Redraws one slot from the current missions with a gain of 0 and the mission's current left
	/// value. A null slot is hidden by alpha only, and initMissionData sets the alpha back to 1.
	/// With a non-null mission, an index other than 0 to 2 changes nothing.
	/// </summary>
	public void changeMission( int index )
	{
		Mission m = MissionManager.getCurrentMissions(true)[index];
		if( m != null )
		{
			switch( index )
			{
				case 0:
					GuiMissions.initMissionData( m , missionBar1 , missionCumulative1 , missionBG1 , missionSprite1 , missionText1 , 
					                            missionPrize1 , missionBanana1 , missionHeart1 , missionCumulativeText1 , missionCheck1 , skipButton1 , 0 , m.getLeftValue() );
					break;
				case 1:
					GuiMissions.initMissionData( m , missionBar2 , missionCumulative2 , missionBG2 , missionSprite2 , missionText2 , 
					                            missionPrize2 , missionBanana2 , missionHeart2 , missionCumulativeText2 , missionCheck2 , skipButton2 , 0 , m.getLeftValue() );
					break;
				case 2:
					GuiMissions.initMissionData( m , missionBar3 , missionCumulative3 , missionBG3 , missionSprite3 , missionText3 , 
					                            missionPrize3 , missionBanana3 , missionHeart3 , missionCumulativeText3 , missionCheck3 , skipButton3 , 0 , m.getLeftValue() );
					break;
			}
			
		}
		else
		{
			switch( index )
			{
				case 0:
					missionBar1.alpha = 0;
					break;
				case 1:
					missionBar2.alpha = 0;
					break;
				case 2:
					missionBar3.alpha = 0;
					break;
			}
		}
	}
	/// <summary>
	/// From a gameplay menu, the back button shows only while GuiController's current menu is the
	/// score screen; from elsewhere it follows hasBackButton alone.
	/// </summary>
	public override bool showingBackButton()
	{
		bool inMainMenu = true;
		if( IsComingFromGameplayMenu() )
		{
			if( Singleton<GuiController>.Instance.getCurrentMenuType() != GuiController.MenuType.ScoreScreen )
				inMainMenu = false;
		}
		return (hasBackButton && inMainMenu);
	}

	/// <summary>
	/// Ignored while menu tweens run or a skip is animating. Goes to the main menu when game logic
	/// is on the main menu, and to the score screen otherwise.
	/// </summary>
	public override void onPressBackButton()
	{
		if( isAnimating() || animating )
			return;

		GuiController.MenuType type = (Singleton<GameLogic>.Instance.isOnMainMenu())?(GuiController.MenuType.MainMenu):(GuiController.MenuType.ScoreScreen);
		playTweens( UITweener.MenuTweenType.End , goToNextMenu , type );
	}

	private bool IsComingFromGameplayMenu()
	{
		return Singleton<GuiController>.Instance.getLastMenuType() == GuiController.MenuType.Revive ||
				Singleton<GuiController>.Instance.getLastMenuType() == GuiController.MenuType.NoGoldenHearts ||
				Singleton<GuiController>.Instance.getLastMenuType() == GuiController.MenuType.Hud;
	}

	/// <summary>
	/// Skip button for slot 0; like the two below, it drops presses while animating is set.
	/// </summary>
	public void onPressSkipButton1()
	{
		if( !animating )
			this.skipMission( 0 );
	}
	
	public void onPressSkipButton2()
	{
		if( !animating )
			this.skipMission( 1 );
	}
	
	public void onPressSkipButton3()
	{
		if( !animating )
			this.skipMission( 2 );
	}

	/// <summary>
	/// After a run, skips are refused until the continue button is visible, as it is once
	/// animateCompleteMissions has finished. The stored time and now are both seconds from
	/// BKUtils.getSecondsSince2010. For example, a last skip at 100000 and now at 150000 gives
	/// 50000, which is under 86400, so the skip popup opens instead of the ad offer.
	/// </summary>
	private void skipMission( int id )
	{
		if( IsComingFromGameplayMenu() && !continueButton.activeInHierarchy )
			return;
		int day = ProfileManager.getData( ProfileData.missionSkipedDateSeconds );
		int now = BKUtils.getSecondsSince2010();
		if( (now-day) >= 86400 )
		{
			Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.YES_NO_POPUP, "ctRewardSkipMission", delegate()
			{
				// Runs when the ad completes. The skip time is stored only here, so declining the
				// offer keeps the skip available. It plays the slot's "start" trigger and sets
				// animating, which blocks the back and skip buttons.
				BKAdManager.AdCompleteEvent onComplete = delegate() {
                    GuiMissions.animating = true;
                	ProfileManager.setData( ProfileData.missionSkipedDateSeconds , now , true );
					Animator an = arrayAnimator[id];
					an.SetTrigger("start");
					Singleton<BKAdManager>.Instance.removeCompleteEvent();
					Singleton<PopupManager>.Instance.closePopup();
					
					
				};
				Singleton<BKAdManager>.Instance.showVideoAd (onComplete);
			}, delegate(){GuiMissions.animating = false;}, null, false);
		}
		else
		{
			// Within 86400 seconds of the last skip, the slot's animator is handed to the skip
			// popup.
			this.showSkipPopup(arrayAnimator[id]);
		}
	}
	public void showContinueButton( bool show )
	{
		continueButton.SetActive(show);
	}
	
	/// <summary>
	/// Leaves for the score screen after the end tweens.
	/// </summary>
	public void continueToScore()
	{
		playTweens( UITweener.MenuTweenType.End , goToNextMenu , GuiController.MenuType.ScoreScreen );
	}
	
	public void showSkipPopup( Animator animator )
	{
		this.skipPopup.open( animator );
	}

}
