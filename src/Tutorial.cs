/*
 * Runs a one-time, step-by-step movement tutorial at the start of a run, unless the profile's
 * tutorialEnabled value is 1. Each step is a per-frame handler on GameLogic.onGameUpdate. It shows
 * its hint once the player passes a distance mark, waits for an action (jumps, a fast fall,
 * glides, a dash, filling the tackle bar), runs a short countdown and then swaps itself for the
 * next step's handler. Meanwhile updateTutorialScenes takes over from the SceneManager's own scene
 * feed, and advanceTutorial moves that feed through tutorial scenes keyed by difficulty.
 * resetTutorial hides every hint and detaches every handler, so it serves both game reset and the
 * end of the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;


public class Tutorial : Singleton<Tutorial>
{
	public GameObject	guiTutorialContainer;
	public GameObject	guiJump1;
	public GameObject	guiJump2;
	public GameObject	guiSwipeDown;
	public GameObject	guiHold;
	public GameObject	guiSwipeRight;
	public GameObject	guiPowerDash;
	public GameObject	guiGoodLuck;
	public GameObject	guiCollect;
	public GameObject[] guiJumpTick;
	public GameObject[] guiGlideTick;
	public AudioClip	_checkSound;
	public GameObject	scenesPrefab;

	/// <summary>
	/// Seconds left before the current step hands over to the next; 0 means no countdown is
	/// running, and each step's handler only decrements it while it is positive.
	/// </summary>
	private float		_moveToNextTutorial = 0;
	/// <summary>
	/// The object whose reverse fade is in progress; set only by fadeOut and cleared by
	/// deactivateObject, so one object is tracked at a time.
	/// </summary>
	private GameObject _currentTweenObj;

	/// <summary>
	/// Tutorial scene templates keyed by their difficulty value; a later child with the same
	/// difficulty overwrites an earlier one.
	/// </summary>
	private Dictionary<int, GameObject> _tutorialScenes = new Dictionary<int, GameObject>();
	private MoveController		_moveController;
	private int _currentTutorialLevel = 0;
	/// <summary>
	/// Shared by the jump and glide steps; advanceTutorial resets it to 0 between them, so each
	/// step uses indices 0 to 2 of its tick array.
	/// </summary>
	private int _tickCount = 0;
	/// <summary>
	/// Distance mark on x that the next hint waits for; set by advanceTutorial, and by
	/// onDestroyRock for the closing message.
	/// </summary>
	private float _scenePos = 0;
	private GameObject _currentTutorialScene;
	/// <summary>
	/// Time spent in the current glide; cleared when a glide ends, so only an unbroken glide earns
	/// a tick.
	/// </summary>
	private float _timerGliding = 0f;
	/// <summary>
	/// Delay before the step's control is granted to the move controller, letting the hint appear
	/// first.
	/// </summary>
	private float _addControlNextSeconds = 0f;

	private void OnEnable()
	{
		GameLogic.onStartRunning += tutorialStart;
		GameLogic.onGameReset += resetTutorial;
	}
	
	private void OnDisable()
	{
		GameLogic.onStartRunning -= tutorialStart;
		GameLogic.onGameReset -= resetTutorial;


	}


	/// <summary>
	/// Every child of scenesPrefab must carry a BKScene, since its category is read without a null
	/// check.
	/// </summary>
	protected override void onAwake(){
		Transform normalSceneList = scenesPrefab.transform;
		foreach (Transform t in normalSceneList) {
			
			BKScene scene = t.gameObject.GetComponent<BKScene> ();
			if (scene.category == BKSceneCategory.TUTORIAL) {
				_tutorialScenes [scene.difficulty] = scene.gameObject;
			}
		}
	}

	/// <summary>
	/// Removing a handler that is not attached leaves a delegate unchanged, so this is valid from
	/// any step. It needs a scene with difficulty 0, because the dictionary indexer throws
	/// KeyNotFoundException for a missing key.
	/// </summary>
	private void resetTutorial(bool reset = true){
		_currentTutorialLevel = 0;
		_tickCount = 0;
		_currentTutorialScene = _tutorialScenes[_currentTutorialLevel];
		_moveToNextTutorial = 0;
		_addControlNextSeconds = 0;
		guiJump1.SetActive(false);
		guiJump2.SetActive(false);
		guiSwipeDown.SetActive(false);
		guiHold.SetActive(false);
		guiSwipeRight.SetActive(false);
		guiPowerDash.SetActive(false);
		guiGoodLuck.SetActive(false);
		guiCollect.SetActive(false);

		guiJumpTick[0].SetActive(false);
		guiJumpTick[1].SetActive(false);
		guiJumpTick[2].SetActive(false);
		guiGlideTick[0].SetActive(false);
		guiGlideTick[1].SetActive(false);
		guiGlideTick[2].SetActive(false);
		
		
		Singleton<BananaWave>.Instance.setTutorial(false);
		GameLogic.onGameUpdate -= updateTutorialScenes;
		GameLogic.onGameUpdate -= updateJumpLogo;
		GameLogic.onGameUpdate -= updateJumpLogo2;
		GameLogic.onGameUpdate -= updateSwipeDownLogo;
		GameLogic.onGameUpdate -= updateGlideLogo;
		GameLogic.onGameUpdate -= updateCollectBananas;
		GameLogic.onGameUpdate -= updateCollectBananas2;
		GameLogic.onGameUpdate -= finishTutorial;
		GameLogic.onGameUpdate -= updateDash;
		GameLogic.onGameUpdate -= updateDashForRock;
		MoveController.onStartJump -= countJumps;
		MoveController.onStartFastFall -= triggeredFastFall;
		MoveController.onEndGlide -= resetGlideInfo;
		MoveController.onEndTackle -= onDashFinished;
		MoveController.onStartDash -= unpause;
		MoveController.onEndTackle -= onDestroyRock;
		// tutorialStart turns stat updates off; they are restored here.
		GameStats.updateStats = true;
	}
	
	
	/// <summary>
	/// Resets state first, stops the SceneManager's own update so that only updateTutorialScenes
	/// supplies scenes, and calls onInput(false) before adding jump input, so jump is the first
	/// control the step grants.
	/// </summary>
	private void tutorialStart(){
		// A value of 1 is written by finishTutorial, so a completed tutorial is skipped on later
		// runs.
		int tutorialEnabled = ProfileManager.getData(ProfileData.tutorialEnabled);
		if(tutorialEnabled == 1){
			return;
		}

		resetTutorial ();
		guiTutorialContainer.SetActive(true);
		Singleton<SceneManager>.Instance.disableUpdate();
		_moveController = Singleton<GameLogic>.Instance.mainChar.getMoveController();
		MoveController.onInput(false);		
		_moveController.addJumpInput();
		GameLogic.onGameUpdate += updateTutorialScenes;
		GameLogic.onGameUpdate += updateJumpLogo;
		Singleton<BananaWave>.Instance.stopWave();
		Singleton<BananaWave>.Instance.setTutorial(true);
		Singleton<GuiController>.Instance.hideHudnotPause();
		GameStats.updateStats = false;
		Singleton<ObjectManager>.Instance._bestDistanceSign.SetActive(false);
		Singleton<BananaWave>.Instance.resetWave(false);
		Singleton<BananaWave>.Instance.startWave();
	}
	
	
	
	
	/* ---------------------------------------------- SCENE HANDLING -------------------------------------------------- */
	
	private void updateTutorialScenes(){
		// Runs every frame until unpause detaches it. Scanning from the end of the list keeps a
		// removal from shifting entries that have not been visited yet.
		float cameraLeft  = Singleton<BKCamera>.Instance.cameraLeft;
		float lastSceneTail = cameraLeft;
		
		for(int i=Singleton<SceneManager>.Instance.activeSceneList.Count-1; i>=0; --i){
			BKScene scene = Singleton<SceneManager>.Instance.activeSceneList[i].GetComponent<BKScene>();
			float scenePosition = scene.transform.position.x;
			float leftBound = scene.minX;
			float rightBound = scene.maxX;
			// A scene's tail is its x plus its width: at x 10 with minX -2 and maxX 8, the tail is
			// 10 + 8 + 2 = 20.
			float sceneTail = scenePosition + rightBound - leftBound;
			if(sceneTail < cameraLeft){
				// Remove scene
				Singleton<SceneManager>.Instance.removeScene(scene);
			}
			else if(sceneTail > lastSceneTail){
				// Update last scene's right boundary
				lastSceneTail = sceneTail;
			}
		}
		float cameraRight = Singleton<BKCamera>.Instance.cameraRight;
		
		// Add scenes
		while(lastSceneTail < cameraRight){
			// The loop relies on addScene moving lastSceneTail forward through the ref argument,
			// so each copy continues from the previous tail.
			Singleton<SceneManager>.Instance.addScene(_currentTutorialScene, ref lastSceneTail, true);
		}
		// Reapplied on every frame of the tutorial, so the run speed stays at 4.2.
		_moveController.setDesiredVelocity(4.2f);
	}
	
	
	/* ---------------------------------------------- COUNT JUMPS -------------------------------------------------- */
	
	private void advanceTutorial(){
		// Each call moves two difficulty levels: the odd one is placed once at the SceneManager's
		// lastSceneX, and the next even one becomes the repeated filler. The six calls in a run
		// need levels 0 to 12.
		_tickCount = 0;
		_moveToNextTutorial = 0;
		_addControlNextSeconds =0;
		_currentTutorialScene = _tutorialScenes[++_currentTutorialLevel];
		// _scenePos is passed to addScene by ref, so the next hint's distance mark is whatever
		// value addScene leaves in it.
		_scenePos = Singleton<SceneManager>.Instance.lastSceneX;

			Singleton<SceneManager>.Instance.addScene(_currentTutorialScene, ref _scenePos, true);
		_currentTutorialScene = _tutorialScenes[++_currentTutorialLevel];
	}

	private void fadeIn(GameObject go){
		go.SetActive(true);
		TweenAlpha tweenAlpha = go.GetComponent<TweenAlpha>();
		if(tweenAlpha)
		{
			tweenAlpha.onFinished.Add(new EventDelegate(deactivateObject));
			tweenAlpha.PlayForward();
		}
	}

	/// <summary>
	/// Acts only if fadeOut has recorded an object, so the callback that fadeIn registers has no
	/// effect by itself.
	/// </summary>
	private void deactivateObject(){
		if (_currentTweenObj != null) {
				_currentTweenObj.SetActive(false);
			_currentTweenObj = null;
		}
	}

	/// <summary>
	/// An object without a TweenAlpha is hidden at once; with one, it is recorded and hidden by
	/// deactivateObject when the reverse tween finishes.
	/// </summary>
	private void fadeOut(GameObject go){
		if (go == null)
			return;
		
		TweenAlpha tweenAlpha = go.GetComponent<TweenAlpha>();
		if(tweenAlpha)
		{
			_currentTweenObj = go;
			tweenAlpha.onFinished.Add(new EventDelegate(deactivateObject));
			tweenAlpha.PlayReverse();
		}
		else
		{
			go.SetActive(false);
		}
	}

	private void updateJumpLogo(){
		// The hint's active state doubles as a once-only flag, so countJumps is subscribed a
		// single time, when the player passes x 5.
		if(!guiJump1.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > 5f){
				fadeIn(guiJump1);
				MoveController.onStartJump += countJumps;
			}
		}
		// Shared hand-over pattern: the countdown runs on Globals.customDt. At zero this handler
		// detaches, the hint fades, the scene feed advances and the next step's handler attaches.
		if(_moveToNextTutorial>0){
			_moveToNextTutorial -= Globals.customDt;
			if(_moveToNextTutorial <= 0){
				GameLogic.onGameUpdate -= updateJumpLogo;
				_moveToNextTutorial = 0;
				fadeOut(guiJump1);
				advanceTutorial();
				GameLogic.onGameUpdate += updateJumpLogo2;
			}
		}
	}
	private void countJumps()
	{
		// Each jump lights the next tick. After the third (indices 0, 1, 2), counting stops and a
		// 0.3 s countdown starts.
		guiJumpTick[_tickCount].SetActive(true);
		_tickCount++;
		Singleton<SoundManager>.Instance.playSound(_checkSound);
		if(_tickCount>=3){
			MoveController.onStartJump -= countJumps;
			_moveToNextTutorial = 0.3f;
		}
	}
	
	private void updateJumpLogo2(){
		if(!guiJump2.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
				fadeIn(guiJump2);
			}
		}
		if(_moveToNextTutorial>0){
			_moveToNextTutorial -= Globals.customDt;
			if(_moveToNextTutorial <= 0){
				GameLogic.onGameUpdate -= updateJumpLogo2;
				_moveToNextTutorial = 0;
				fadeOut(guiJump2);
				advanceTutorial();
				GameLogic.onGameUpdate += updateSwipeDownLogo;
			}
		}else if(guiJump2.activeSelf){
			// No jumps are counted in this step. Once its hint shows, any frame with height above
			// -0.1 starts a 1.6 s countdown to the next step.
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.y>-0.1f){
				_moveToNextTutorial = 1.6f;	
			}
		}
	}
	
	
	/// <summary>
	/// Grants fast fall through addFastFall 0.3 s after the hint appears; the first fast fall then
	/// starts a 1.1 s countdown.
	/// </summary>
	private void updateSwipeDownLogo(){
		if(!guiSwipeDown.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
				fadeIn(guiSwipeDown);
				MoveController.onStartFastFall += triggeredFastFall;
				_addControlNextSeconds = 0.3f;
			}
		}
		if(_addControlNextSeconds > 0){
			_addControlNextSeconds -= Globals.customDt;
			if(_addControlNextSeconds <=0){
				_addControlNextSeconds = 0f;
				_moveController.addFastFall();
				
			}
		}
		if(_moveToNextTutorial>0){
			_moveToNextTutorial -= Globals.customDt;
			if(_moveToNextTutorial <= 0){
				GameLogic.onGameUpdate -= updateSwipeDownLogo;
				_moveToNextTutorial = 0;
				fadeOut(guiSwipeDown);
				advanceTutorial();
				GameLogic.onGameUpdate += updateGlideLogo;
			}
		}
	}
	
	/// <summary>
	/// Detaches itself so that only the first fast fall counts.
	/// </summary>
	private void triggeredFastFall(){
		MoveController.onStartFastFall -= triggeredFastFall;
		_moveToNextTutorial = 1.1f;
	}
	
	private void resetGlideInfo() {
		_timerGliding = 0;
	}


	
	/// <summary>
	/// Grants glide when the hint appears. While no countdown runs, unbroken glide time earns a
	/// tick every 0.4 s, and three ticks start a 0.3 s countdown.
	/// </summary>
	private void updateGlideLogo(){
		if(!guiHold.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
				fadeIn(guiHold);
				_moveController.addGlide();
				MoveController.onEndGlide += resetGlideInfo;
				
			}
		}
		if(_moveToNextTutorial>0){
			_moveToNextTutorial -= Globals.customDt;
			if(_moveToNextTutorial <= 0){
				GameLogic.onGameUpdate -= updateGlideLogo;
				_moveToNextTutorial = 0;
				fadeOut(guiHold);
				// Tackle progress is cleared before the collect step, whose check reads it.
				Singleton<GuiController>.Instance.ResetTackleForTutorial();
				advanceTutorial();
				GameLogic.onGameUpdate += updateCollectBananas;
			}
		}else {
			if(_moveController.isGliding()){
				_timerGliding += Globals.customDt;
				// A 0.5 s glide earns one tick. Two 0.3 s glides earn none, because resetGlideInfo
				// clears the timer at the end of each glide.
				if(_timerGliding >= 0.4f){
					resetGlideInfo ();
					guiGlideTick[_tickCount].SetActive(true);
					_tickCount++;
					Singleton<SoundManager>.Instance.playSound(_checkSound);
					if(_tickCount>=3){
						MoveController.onEndGlide -= resetGlideInfo;
						_moveToNextTutorial = 0.3f;
					}
				}
			}
		}
	}

	private void updateCollectBananas() {
		// The progress check runs on every frame except the one that shows the hint, including
		// frames before the player reaches the mark; at 0.8 or more, the dash step begins.
		if(!guiCollect.activeSelf && Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
				fadeIn(guiCollect);
				Singleton<GuiController>.Instance.showHudPowerbarOnly();
				Singleton<GuiController>.Instance.ResetTackleForTutorial();
				
		} else if(Singleton<GuiController>.Instance.GetTackleProgressForTutorial()>=0.8f){
			GameLogic.onGameUpdate -= updateCollectBananas;
						fadeOut (guiCollect);
						advanceTutorial ();
			GameLogic.onGameUpdate += updateDash;
		}
	}
	
	/// <summary>
	/// Shows the dash hint, calls temporalVelocityAcceleration(0.4f) on the banana wave and grants
	/// dash 0.3 s later. The first finished tackle starts a 0.8 s countdown, after which dash is
	/// removed again.
	/// </summary>
	private void updateDash(){
		if(!guiSwipeRight.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
				fadeIn(guiSwipeRight);
				MoveController.onEndTackle += onDashFinished;
				Singleton<BananaWave>.Instance.temporalVelocityAcceleration(0.4f);
				_addControlNextSeconds = 0.3f;
			}
		}
		if(_addControlNextSeconds > 0){
			_addControlNextSeconds -= Globals.customDt;
			if(_addControlNextSeconds <=0){
				_addControlNextSeconds = 0f;
				_moveController.addDash();
				
			}
		}
		if(_moveToNextTutorial>0){
			_moveToNextTutorial -= Globals.customDt;
			if(_moveToNextTutorial <= 0){
				GameLogic.onGameUpdate -= updateDash;
				fadeOut(guiSwipeRight);
				_moveToNextTutorial = 0;
				advanceTutorial();
				_moveController.removeDash();
				GameLogic.onGameUpdate += updateCollectBananas2;
			}
		}
	}
	
	/// <summary>
	/// Detaches itself so that later tackles do not restart the countdown.
	/// </summary>
	private void onDashFinished(){
		MoveController.onEndTackle -= onDashFinished;
		_moveToNextTutorial = 0.8f;
	}
	
	private void updateCollectBananas2() {
		// A waiting step with no hint and no advanceTutorial call; it only hands over once the
		// tackle bar is full.
		if(Singleton<GuiController>.Instance.GetTackleProgressForTutorial()>=1f){
			GameLogic.onGameUpdate -= updateCollectBananas2;
			GameLogic.onGameUpdate += updateDashForRock;
		}
	}
	
	private void updateDashForRock(){
		// Fires 2.5 units past the mark: movement and the banana wave stop, dash is granted again,
		// and the handler detaches, so this runs once. Play resumes only when a dash starts.
		if(!guiPowerDash.activeSelf){
			if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos+2.5f){
				_moveController.stopPlayerMovement();
				Singleton<BananaWave>.Instance.stopWave();
				Singleton<GuiController>.Instance.hidePauseButton();
				fadeIn(guiPowerDash);
				_moveController.addDash();
				GameLogic.onGameUpdate -= updateDashForRock;
				MoveController.onStartDash += unpause;
				MoveController.onEndTackle += onDestroyRock;
			}
		}
		
	}
	
	/// <summary>
	/// Resumes the run at the first dash and stops the tutorial scene feed; the SceneManager's own
	/// update stays off until onDestroyRock.
	/// </summary>
	private void unpause(){
		_moveController.startPlayerMovement();
		Singleton<BananaWave>.Instance.startWave();
		MoveController.onStartDash -= unpause;
		GameLogic.onGameUpdate -= updateTutorialScenes;
		Singleton<SceneManager>.Instance.clearOffscreenScenes(true, 0);
	}
	
	
	/// <summary>
	/// When the dash tackle ends, shows the closing message and sets the finish mark 15 units ahead
	/// of the player (x 100 gives 115). It also restarts the SceneManager's own update and writes 0
	/// to the six ShowMsg profile entries.
	/// </summary>
	private void onDestroyRock(){
		guiPowerDash.SetActive(false);
		fadeIn(guiGoodLuck);
		MoveController.onEndTackle -= onDestroyRock;
		GameLogic.onGameUpdate += finishTutorial;
		_scenePos = Singleton<GameLogic>.Instance.mainCharTransform.position.x;

		_scenePos += 15f;
		Singleton<SceneManager>.Instance.enableUpdate();
		Singleton<SceneManager>.Instance.clearOffscreenScenes(true, 0);
		ProfileManager.setData(ProfileData.caveShowMsg, 0, true);
		ProfileManager.setData(ProfileData.pipeShowMsg, 0, true);
		ProfileManager.setData(ProfileData.hogShowMsg, 0, true);
		ProfileManager.setData(ProfileData.turtleShowMsg, 0, true);
		ProfileManager.setData(ProfileData.birdShowMsg, 0, true);
		ProfileManager.setData(ProfileData.snakeShowMsg, 0, true);
	}
	
	
	/// <summary>
	/// Once the player passes the finish mark, restores the full HUD, resets all tutorial state and
	/// stores tutorialEnabled as 1.
	/// </summary>
	private void finishTutorial(){
		if(Singleton<GameLogic>.Instance.mainCharTransform.position.x > _scenePos){
			fadeOut(guiGoodLuck);
			Singleton<GuiController>.Instance.showHudEverything();

			GameLogic.onGameUpdate -= finishTutorial;
			resetTutorial(true);
			guiTutorialContainer.SetActive(false);
			ProfileManager.setData(ProfileData.tutorialEnabled, 1, true);
			Singleton<ObjectManager>.Instance.ShowBestDistanceSign ();
		}
	}
	
	
}
