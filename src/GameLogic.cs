/*
 * Runs one game session as a singleton state machine that moves through MAIN_MENU, WAITING_START,
 * PLAYING, GAME_OVER and SHOWING_GAME_TUTORIAL, and hands per-frame work to other systems through
 * static events. Start sets up the managers and fires onGameStart. restart fires onGameReset,
 * reinitializes, fires onLateGameReset and can then call startPlaying. startPlaying arms a
 * countdown that Update runs down before it calls startRunning. Each Update first writes a
 * smoothed delta into Globals.customDt, so the onGameUpdate, onUpdateAnimations and onUpdate
 * subscribers see that value. Areas are found by eArea in a dictionary built in onAwake, and
 * switchArea activates the new area and deactivates the old one.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLogic : Singleton<GameLogic>
{
    /// <summary>
    /// startPlaying loads _startTimer with this on a full reset, so running begins once 2.4 seconds
    /// of customDt have passed in WAITING_START.
    /// </summary>
    public const float SURPRISED_ANIMATION_LENGTH = 2.4f;
    /// <summary>
    /// Seconds of customDt the intro banana particles stay on after running starts.
    /// StopIntroBananaParticle restores the countdown to this value.
    /// </summary>
    public const float BANANA_INTRO_TIMER = 3f;

	/// <summary>
	/// Each event is invoked behind a null check. Within Update the order is onGameUpdate (only
	/// while PLAYING), then onUpdateAnimations, then onUpdate.
	/// </summary>
	public delegate void simpleDelegate();
	public static event simpleDelegate onGameStart;
    public static event simpleDelegate onLateGameStart;
    public static event simpleDelegate onStartPlaying;
	/// <summary>
	/// Raised from FixedUpdate unless the game is paused.
	/// </summary>
	public static event simpleDelegate onGameFixedUpdate;
	public static event simpleDelegate onGameUpdate;
	public static event simpleDelegate onUpdateAnimations;
	public static event simpleDelegate onUpdate;
	
	public delegate void boolDelegate( bool val );
	/// <summary>
	/// Both reset events receive the fullreset flag. onGameReset fires before initGameState and
	/// onLateGameReset fires after it, so late listeners see the reinitialized area.
	/// </summary>
	public static event boolDelegate onGameReset;
    public static event boolDelegate onLateGameReset;
	
	public delegate void switchDelegate( eArea area );
	public static event switchDelegate onSwitchArea;
	/// <summary>
	/// onStartSwitchArea fires before the active area changes. onSwitchArea fires after the new
	/// area is activated and the previous one deactivated.
	/// </summary>
	public static event switchDelegate onStartSwitchArea;
	
	public static event simpleDelegate onRebirth;

    public static event simpleDelegate onStartRunning;

    public eArea startingArea;
    public MainCharacter mainChar;

	public UnityEngine.GameObject introMainChar;
    public GameObject introBananaParticles;
    /// <summary>
    /// Counted down by WaitForIntroBananaUpdate.
    /// </summary>
    private float _introBananaTimeRemaining = BANANA_INTRO_TIMER;

	[HideInInspector]
	public float areaStartMeters;
 	/// <summary>
 	/// Distance accumulated in the current run. Only a full-reset startPlaying sets it back to 0.
 	/// Each whole-meter crossing is forwarded to GameStats.
 	/// </summary>
 	private float meters;
	[HideInInspector]
	public float currentYoffset;

	[HideInInspector]
	public eArea currentAreaType;
	
	public List<Area> areas = new List<Area>();
	/// <summary>
	/// Filled from areas in onAwake. Lookups in switchArea and getArea throw KeyNotFoundException
	/// for a type that has no entry.
	/// </summary>
	private Dictionary<eArea, Area> areasDict = new Dictionary<eArea, Area>();
	
	[HideInInspector]
	public Area activeArea;
	[HideInInspector]
	public Area previousArea;
	
    public Transform mainCharTransform { get; private set; }				// mouse drag controlled main character transform
	
	[HideInInspector]
	public float globalTimer=0;
	public int globalFrame = 0;
	
	public bool DebugNoDeath = false;
    /// <summary>
    /// Makes GameOver act once per run. restart clears it.
    /// </summary>
    private bool alreadyDead=false;
		
	private float _startTimer;
    /// <summary>
    /// Seconds of real (unscaled) time left before the tutorial ends in a game over. While it is
    /// positive, GameOver returns early.
    /// </summary>
    private float _timeToHideGameTutorial;

    /// <summary>
    /// Lets the body of OnMainMenuIntroFinished run only once.
    /// </summary>
    private bool _isOnGameStart = true;

	private eGameState _gameState;
	private bool _paused=false;
	
	/// <summary>
	/// Animator parameter hashes. They stay 0 until onAwake computes them.
	/// </summary>
	public static int ActionHash=0;
	public static int ResetHash=0;
	public static int HitHash=0;
	public static int RedFishHash=0;
	public static int InflatingHash=0;
	public static int DeadHash=0;
	public static int HideTriggerHash=0;
	public static int BiteTriggerHash=0;
	public static int CocoHash=0;
	
	protected override void onAwake()
	{
		// disable sleep
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// disable vsync
		QualitySettings.vSyncCount = 0;
		previousArea=null;
	
		// mount the area dictionary
		for(int a=0; a<areas.Count; a++)
		{
			// Dictionary.Add throws ArgumentException if two entries in areas share a type.
			areasDict.Add( areas[a].type, areas[a] );
		}
		
		// init animation hashes
		ActionHash = Animator.StringToHash("Action");
		ResetHash = Animator.StringToHash("Reset");
		HitHash = Animator.StringToHash("Hit");
		RedFishHash = Animator.StringToHash("RedFish");
		InflatingHash = Animator.StringToHash("Inflating");
		DeadHash = Animator.StringToHash("Dead");
		HideTriggerHash=Animator.StringToHash("HideTrigger");
		BiteTriggerHash=Animator.StringToHash("BiteTrigger");
		CocoHash=Animator.StringToHash("Coco");
	}
	
	void Start()
	{
		// load profile here, NOT in GameLogic.awake(): it must ALWAYS execute AFTER LdScene.awake()
        ProfileManager.initProfileData();
		RewardManager.Instance.initRewardManager();
		GameStats.initGameStats();
        BKAdManager.Instance.init();
		FlurryUtil.Instance.initFlurry();
		
        // initGameState dereferences mainChar, so the serialized reference must already be set
        // here. When introMainChar is assigned, the next line then replaces mainChar with the
        // component on the Player-tagged object.
        initGameState(true);
		
        if (introMainChar) mainChar = GameObject.FindGameObjectWithTag("Player").GetComponent<MainCharacter>();

		// fire the game start event
		if( onGameStart!=null ) onGameStart();
        
        //for smooth fps()
        float frameDt = Time.deltaTime;
        // Seeds every slot of the 15-frame window with the first delta, so the early averages in
        // setCustomDt are not pulled down by zeros.
        for (int n = 0; n < fpsArray.Length; n++)
            fpsArray[n] = frameDt;

        //flurry
        FlurryUtil.Instance.logEvent(FlurryUtil.Event.id109_Finish_Loading);
        AnalyticsManager.instance.RegisterEvent("Flow", "Finish Loading", "109_Finish_Loading");
	}

    public void OnMainMenuIntroFinished()
    {
        if (_isOnGameStart == false)
            return;

        _isOnGameStart = false;

        if (onLateGameStart != null) onLateGameStart();

        // 0 shows the yes/no popup, the callbacks store 2 (accepted) or 1 (rejected) and save the
        // profile, and 2 starts the notification manager. Any other value does nothing.
        int notificationOn = ProfileManager.getData(ProfileData.notificationsOn);
        switch (notificationOn)
        {
            case 0:
                {
                    EventDelegate.Callback yesCallback = delegate()
                    {
                        ProfileManager.setData(ProfileData.notificationsOn, 2, true);
                        BKNotificationManager.initManager();
                        FlurryUtil.Instance.logEvent(FlurryUtil.Event.id107_Accept_Notifications);
                        AnalyticsManager.instance.RegisterEvent("Flow", "Press Menu Button", "107_Accept_Notifications");
						ProfileManager.saveData(false);
                    };
                    EventDelegate.Callback noCallback = delegate()
                    {
                        ProfileManager.setData(ProfileData.notificationsOn, 1, true);
                        FlurryUtil.Instance.logEvent(FlurryUtil.Event.id108_Reject_Notifications);
                        AnalyticsManager.instance.RegisterEvent("Flow", "Press Menu Button", "108_Reject_Notifications"); 
						ProfileManager.saveData(false);
                    };
                    PopupManager.Instance.showPopup(PopupManager.PopupType.YES_NO_POPUP, "notification_alert", yesCallback, noCallback, null, false);
                }
                break;
            case 2:
                BKNotificationManager.initManager();
                break;
        }

        BKAdManager.Instance.mainGameStarted();
    }
	
	
	// reinit our variables to their default values
	// then start the current level and enable the floor so our player character can run
	private void initGameState( bool fullreset=true )
	{
		mainChar.setVisible(false);
        _paused = false;
		
		if( fullreset )
		{
            // Turning the intro object off and back on runs OnDisable and then OnEnable on its
            // components again.
            introMainChar.SetActive(false);
            introMainChar.SetActive(true);

			// state
			_gameState = eGameState.MAIN_MENU;
		
			// Cached here so other code can read it through the property.
			mainCharTransform = mainChar.transform;		
			
			// set the starting area
			switchArea(startingArea);
		}
	}

    //
	public void restart( bool play, bool fullreset=true )
	{
		// reset area;
		if( fullreset ) previousArea=null;
		
		SoundManager.Instance.stopCurrentSounds();
		
		// Time and the pause flag are reset directly rather than through Pause(false), so none of
		// the sound-loop toggles in Pause run here.
		Time.timeScale = 1.0f;
		_paused=false;
		
		alreadyDead = false;
		
		if( onGameReset!=null )
			onGameReset(fullreset);
		
		
		// soft or full restart?
		initGameState(fullreset);
		
		if(onLateGameReset!=null)
			onLateGameReset(fullreset);

        // Turns the intro particles off, resets their timer and unsubscribes their update handler
        // if they were still running.
        StopIntroBananaParticle();

		// start playing right away?
        if (play)
		{
			startPlaying(fullreset);
		}
		else 
		{
			BananaWave.Instance.stopWave();
		}
	}
	
	//
	public void startPlaying( bool fullreset=true )
	{
        // A tutorialEnabled value of 1 turns SceneManager updates on, and any other value turns
        // them off.
        if (ProfileManager.getData(ProfileData.tutorialEnabled) == 1)
            SceneManager.Instance.enableUpdate();
        else
            SceneManager.Instance.disableUpdate();

        // start banana waves
        BananaWave.Instance.startWave();
		
		// Update counts _startTimer down in this state. A soft reset sets it to 0, so startRunning
		// fires on the first unpaused frame.
		_gameState = eGameState.WAITING_START;
		

		// full reset? play Intro anims
		if( fullreset )
		{
			meters = 0;
			
			// play intro monkey animations
			introMainChar.GetComponent<Animator>().SetTrigger("Fear");
			
			// player start sound
			MusicManager.Instance.playStartSound();
			
			
			// For example, at about 0.0167 s of customDt per frame this lasts roughly 144 frames.
			_startTimer = SURPRISED_ANIMATION_LENGTH;
            MissionManager.getCurrentMissions(true);

            if (introBananaParticles != null)
                introBananaParticles.SetActive(true);

			// notify
			if( onStartPlaying!=null )
				onStartPlaying();
		}
		else
		{
			_startTimer = 0;
		}

        if (currentAreaType == eArea.JUNGLE)
            SoundManager.Instance.ToggleJungleBackgroundLoop(true);

        ObjectManager.Instance.ShowBestDistanceSign();
	}
	
	public void playRebirthAnimation()
	{
        // Records the use of an extra life before notifying the rebirth listeners.
        GameStats.addValue(Stats.USED_ONE_UP, 1);
		
		// notify 
		if( onRebirth!=null )
			onRebirth();
	}
	
	//
	public void startRunning()
	{
        // Reached from Update when _startTimer expires. It switches to PLAYING and swaps the intro
        // character for the running one.
        GuiController.Instance.hudshowCompleteHUD();

		_gameState = eGameState.PLAYING;
		
		mainChar.setVisible(true);
		introMainChar.SetActive(false);

        mainChar.startRunning();

		// start the main bgm
		MusicManager.Instance.playMainLoop();

        if (introBananaParticles != null && introBananaParticles.activeSelf)
        {
            // Subscribed here and removed in StopIntroBananaParticle. Removal only happens while
            // the particles are active, so the handler is added only while they are.
            onGameUpdate += WaitForIntroBananaUpdate;
        }

        // notify
		if( onStartRunning!=null )
			onStartRunning();
	}
	
	
	//
	private void FixedUpdate()
	{
		// paused?
		if( _paused )
			return;
		
		// PHYSICS
		if( onGameFixedUpdate!=null )
			onGameFixedUpdate();
	}
	
	//
	private void Update()
	{
        // CUSTOM DT
        setCustomDt();

        //input
        InputManager.Instance.updateInput();

        // Unscaled time is used because needsToShowTutorial pauses the game with timeScale 0. The
        // default 3.5 s therefore passes in real time.
        if (_timeToHideGameTutorial > 0)
        {
            _timeToHideGameTutorial -= Time.unscaledDeltaTime;
            if (_timeToHideGameTutorial <= 0)
            {
                // Must be zeroed before GameOver is called, because GameOver returns early while
                // this timer is positive.
                _timeToHideGameTutorial = 0;
                GuiController.Instance.setHudVisible(false);
                Pause(false);
                GameOver();
            }
        }
		
		// pause
		if( _paused )
            return;
		
		// UPDATE		
		if( _gameState==eGameState.MAIN_MENU )
		{
			CloudManager.Instance.updateInMainMenu();
		}
		else if( _gameState==eGameState.WAITING_START )
		{
			// Because the check is <= 0, a timer of 0 ends on the first pass.
			_startTimer -= Globals.customDt;
			if( _startTimer<=0 )
			{
				startRunning();
			}
		}

        // Distance builds up only while PLAYING and while onGameUpdate has at least one
        // subscriber.
        if (onGameUpdate != null && _gameState == eGameState.PLAYING)
		{
			onGameUpdate();

            //we always need the update for meters! (to be able to start using the dash if we are close enough)
			distanceUpdate();
		}
		
		// Animation and generic update events run in every unpaused state, including the menu and
		// game over.
		updateAnims();
		
		if(onUpdate!=null)
			onUpdate();
	}


	private void updateAnims()
	{
		// "ANIMATIONS" WRAPPING SYSTEM
		if( onUpdateAnimations!=null )
			onUpdateAnimations();
	}
	
	private void distanceUpdate()
	{
        if (GameStats.updateStats)
        {
            float dt = Globals.customDt;

            // World displacement for this frame, taken from the move controller's velocity and the
            // smoothed delta.
            Vector2 dv = mainChar.getMoveController().getVelocity() * dt;

            int prevDistanceInt = (int)meters;

            // Converts world x to meters at 100/23/2, about 2.17 meters per unit. A velocity x of
            // 10 with dt 0.02 gives dv.x 0.2, which adds about 0.435 meters.
            meters += ((dv.x * 100) / 23f / 2);
            int newDistance = (int)meters;

            // Stats receive only whole-meter steps. Going from 9.8 to 10.3 meters gives prev 9 and
            // new 10, so distanceInt is 1.
            if (prevDistanceInt != newDistance)
            {
                int distanceInt = newDistance - prevDistanceInt;
                GameStats.addValue(Stats.DISTANCE, distanceInt);
                // Besides the total, the same step is added to the counter for the current area.
                switch (GameLogic.Instance.currentAreaType)
                {
                    case eArea.CAVE:
                        GameStats.addValue(Stats.DISTANCE_CAVE, distanceInt);
                        break;
                    case eArea.UNDERWATER:
                        GameStats.addValue(Stats.DISTANCE_UNDERWATER, distanceInt);
                        if(HatManager.Instance.getCurrentHat() != null && HatManager.Instance.getCurrentHat().hatIndex == Hats.DivingGoggles) 
                        {
                            GameStats.addValue(Stats.DISTANCE_WITH_SCUBA, distanceInt);
                        }
                        break;
                    case eArea.JUNGLE:
                        GameStats.addValue(Stats.DISTANCE_JUNGLE, distanceInt);
                        break;
                    case eArea.TREE_TOP:
                        GameStats.addValue(Stats.DISTANCE_TREETOP, distanceInt);
                        break;
                    case eArea.BEACH:
                        GameStats.addValue(Stats.DISTANCE_BEACH, distanceInt);
                        break;
                }
                bool isGliding = mainChar.getMoveController().isGliding();
                // Form-specific counters. The snake form also counts gliding separately.
                switch (GameLogic.Instance.mainChar.getPlayerState())
                {
                    case MainCharacter.PlayerState.Toucan:
                        GameStats.addValue(Stats.DISTANCE_TOUCAN, distanceInt);
                        break;
                    case MainCharacter.PlayerState.Hog:
                        GameStats.addValue(Stats.DISTANCE_HOG, distanceInt);
                        break;
                    case MainCharacter.PlayerState.Snake:
                        GameStats.addValue(Stats.DISTANCE_SNAKE, distanceInt);
                        if (isGliding)
                        {
                            GameStats.addValue(Stats.DISTANCE_GLIDE_SNAKE, distanceInt);
                        }
                        break;
                }
                // The single-jump glide counter builds up while gliding. The first whole-meter
                // step without gliding compares it with the best value and clears it. This check
                // only runs on frames that cross a meter.
                if (isGliding)
                {
                    GameStats.addValue(Stats.DISTANCE_GLIDE, distanceInt);
                    GameStats.addValue(Stats.DISTANCE_GLIDE_SINGLE_JUMP, distanceInt);
                    if (ParachuteManager.Instance.getCurrentParachute().parachuteIndex != Parachutes.BasicParachute)
                    {
                        GameStats.addValue(Stats.DISTANCE_WITH_NEW_PARACHUTE, distanceInt);
                    }
                }
                else
                {
                    int actualValue = GameStats.getValue(Stats.DISTANCE_GLIDE_SINGLE_JUMP);
                    int bestValue = GameStats.getValue(Stats.BEST_GLIDE_DISTANCE);
                    if (actualValue > bestValue)
                    {
                        //set best distance reached in a single jump using the hang gliding 
                        GameStats.setValue(Stats.BEST_GLIDE_DISTANCE, actualValue);
                    }
                    //reset single jump counter
                    GameStats.setValue(Stats.DISTANCE_GLIDE_SINGLE_JUMP, 0);
                }
            }

            if (mainChar.getMoveController() == null)
            {
                return;
            }
        }
	}

    /// <summary>
    /// Added to onGameUpdate in startRunning, so it only ticks while PLAYING. It stops the
    /// particles after 3 s of customDt.
    /// </summary>
    void WaitForIntroBananaUpdate()
    {
        _introBananaTimeRemaining -= Globals.customDt;
        if (_introBananaTimeRemaining <= 0)
        {
            StopIntroBananaParticle();
        }
    }

    void StopIntroBananaParticle()
    {
        // The activeSelf check means repeated calls do nothing and the handler is removed only
        // once.
        if (introBananaParticles != null && introBananaParticles.activeSelf)
        {
            introBananaParticles.SetActive(false);
            _introBananaTimeRemaining = BANANA_INTRO_TIMER;
            onGameUpdate -= WaitForIntroBananaUpdate;
        }
    }
	
	// BANANA
	public void addBanana( int qty )
	{
		// Outside PLAYING the call is ignored. Each call inside PLAYING adds 1 to the power dash
		// value.
		if( _gameState!=eGameState.PLAYING )
			return;
		
        //only power dash in base game
        PowerupManager.Instance.updatePowerDashValue(1);
	}
	
	
	public bool isOnMainMenu()
	{
		return _gameState==eGameState.MAIN_MENU;
	}
	
	// RUNNING
	public bool isGameRunning()
	{
		return _gameState==eGameState.PLAYING;
	}

    public bool isWaitingForStart()
    {
        return _gameState == eGameState.WAITING_START;
    }
	
	
	public bool IsOnGameOver()
	{
		return _gameState==eGameState.GAME_OVER;
	}
	
    //
	public void GameOver()
	{
        // While the tutorial countdown runs, with DebugNoDeath set, or after one game over this
        // run, the call does nothing.
        if (_timeToHideGameTutorial > 0)
            return;

		// debug no death 
		if( DebugNoDeath || alreadyDead )
			return;
		
		alreadyDead = true;
		_gameState = eGameState.GAME_OVER;
		
        // Shows the resuscitate hearts HUD and fetches a game-over ad.
        GuiController.Instance.hudShowResuscitateHearts();
		BKAdManager.Instance.gameOverAdFetch();
	}

    public void needsToShowTutorial()
    {
        // Pause sets timeScale to 0. The tutorial state matches neither the menu nor the waiting
        // branch in Update, and the 3.5 s unscaled countdown then ends in GameOver.
        Pause();
        _gameState = eGameState.SHOWING_GAME_TUTORIAL;
        _timeToHideGameTutorial = 3.5f;
    }

    public bool isShowingGameTutorial()
    {
        return _gameState == eGameState.SHOWING_GAME_TUTORIAL;
    }
	
	public void Pause( bool val=true )
	{
		_paused = val;
		// With timeScale at 0, setCustomDt also takes its raw-delta branch.
		Time.timeScale = _paused?0:1;
	
		if( _paused )
		{
            // Pausing stops every one of these loops. Unpausing restarts only the background loop
            // of the jungle or treetop area.
            SoundManager.Instance.ToggleRollingLogSound(false);
			SoundManager.Instance.ToggleTreetopBackgroundLoop( false );
			SoundManager.Instance.ToggleJungleBackgroundLoop( false );
            SoundManager.Instance.ToggleBananaWaveMovingSound(false);
            SoundManager.Instance.ToggleFeetLoop(false);
		}
		else
		{
            if (currentAreaType == eArea.JUNGLE)
                SoundManager.Instance.ToggleJungleBackgroundLoop(true);
            else if (currentAreaType == eArea.TREE_TOP)
                SoundManager.Instance.ToggleTreetopBackgroundLoop(true);
		}
		
		// Pauses or resumes whatever sounds SoundManager is currently playing, following the new
		// pause state.
		SoundManager.Instance.pauseUnpauseCurrentSounds( _paused );
	}
	
	public bool isPaused()
	{
		return _paused;
	}
	
	public void deathByWater()
	{
		// Plays the death sound and effects and records the death type. The state change to game
		// over is left to GameOver.
		MusicManager.Instance.playDeathSound();
		
		mainChar.setVisible(false);
		ParticleManager.Instance.playWaterSplash();
		mainChar.deathType = MainCharacter.DeathType.Water;
	}
	
	
	public void switchArea( eArea area )
	{
		// For the area already active there are no events and no update of areaStartMeters.
		if( activeArea!=null && activeArea.type==area )
			return;
		
		if( onStartSwitchArea!=null )
			onStartSwitchArea(area);
		
		// Snapshot of the total meters when the area is entered.
		areaStartMeters = GameStats.getMeters();
		
		previousArea = activeArea;

        // Throws KeyNotFoundException if the area type has no entry in areasDict.
        activeArea = areasDict[area];
		activeArea.setAreaActive(true);
		
        // previousArea is null on the first switch, when nothing was active before.
        if (previousArea != null)
        {
            previousArea.setAreaActive(false);
        }

		if( onSwitchArea!=null )
			onSwitchArea(area);

        ObjectManager.Instance.ShowBestDistanceSign();
	}
	
	public Area getArea( eArea areaId )
	{
		// Throws KeyNotFoundException if areaId has no entry in areasDict.
		return areasDict[areaId];
	}
	
	// DEBUG 
	private void addTestRocket()
	{
		// Forces a rocket spawn at a fixed position.
		Vector3 test=new Vector3( 4.59f, -0.37f );
		PowerupManager.Instance.forceSpawnRocket( test );
	}
	
    //smooth fps
    int _currentFpsCounter = 0;
    /// <summary>
    /// Ring buffer of the last 15 frame deltas, averaged by setCustomDt.
    /// </summary>
    float[] fpsArray = new float[15];

    float[] sortFpsArray = new float[15];

    void setCustomDt()
    {
        float dt = Time.deltaTime;
        //if we are using the slow motion don't use our smooth stuff
        //mostly usefull to debug things!
        if (Time.timeScale != 1)
        {
            Globals.customDt = dt;
            return;
        }

        //increment fps counter
        _currentFpsCounter = (_currentFpsCounter + 1) % fpsArray.Length;
        fpsArray[_currentFpsCounter] = dt;

        //new array stuff
        float arrayTotal = 0;
        for (int n = 0; n < fpsArray.Length; n++)
            arrayTotal += fpsArray[n];
        // The average is capped at 1/30 s, about 0.0333, so a run of slow frames cannot push it
        // higher.
        arrayTotal /= fpsArray.Length;

        //the min fps possible to our calcs
        if (arrayTotal > (1.0f / 30.0f))
        {
            arrayTotal = (1.0f / 30.0f);
        }

        //set CustomDt
        Globals.customDt = (arrayTotal + Time.deltaTime + Time.smoothDeltaTime) / 3.0f;
        // globalTimer advances by the raw delta and only while timeScale is 1.
        globalTimer += dt;
    }
}
