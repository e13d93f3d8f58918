/*
 * Coordinates run-time pickups and effects: it scores collected bananas into the stat counters,
 * emits timed streams of bananas, places the best-distance marker, and runs a timed glow-to-rocket
 * sequence. It is driven through GameLogic events subscribed in OnEnable, where each onUpdate tick
 * advances the banana stream. The rocket sequence chains itself by unsubscribing one stage handler
 * from onUpdate and subscribing the next. All stages share _waitTimer, which is reloaded at each
 * hand-off. A game reset unsubscribes every stage and hides the glow and rocket, which cancels a
 * sequence midway.
 */
using UnityEngine;

public class ObjectManager : Singleton<ObjectManager> {
	
	/// <summary>
	/// Seconds the glow plays before the area switches; GLOW_WAIT_TIMER_END is then the pause
	/// before the rocket appears, and ROCKET_FALL_TIMER the delay from the rocket start to the
	/// gorilla jump.
	/// </summary>
	const float GLOW_WAIT_TIMER = 0.4f;
	const float GLOW_WAIT_TIMER_END = 0.15f;

	const float ROCKET_FALL_TIMER = 0.75f;

	public GameObject _bestDistanceSign;
	
	public GameObject glow;
	public RocketFall rocketFall;

	/// <summary>
	/// Banana stream state set by setBananaCreator: the seconds between emissions, the time until
	/// the next one and how many are left to emit.
	/// </summary>
	private float		_bananaCreatorInterval;
	private float		_bananaCreatorRemainingTime;
	private int			_bananaCreatorNumberOfBananas;

	private Vector2		_bananaCreatorPosition = new Vector2();
	private Vector2		_bananaCreatorVelocity = new Vector2();
	private Vector2		_bananaCreatorAcceleration = new Vector2();

	float _waitTimer;

	protected void OnEnable() {
		GameLogic.onGameReset += resetObjects;
		GameLogic.onUpdate += UpdateOM;
		GameLogic.onSwitchArea += onSwitchArea;
	}
	
	protected void OnDisable() {
		GameLogic.onGameReset -= resetObjects;
		GameLogic.onUpdate -= UpdateOM;
		GameLogic.onSwitchArea -= onSwitchArea;
	}

	/// <summary>
	/// fullreset false keeps the best-distance sign visible while still clearing the glow and
	/// rocket; removing a handler that is not subscribed has no effect, so this works at any stage.
	/// </summary>
	void resetObjects (bool fullreset = true) {
		if (fullreset) {
			_bestDistanceSign.SetActive(false);
		}
		glow.SetActive(false);
		rocketFall.gameObject.SetActive(false);

		GameLogic.onUpdate -= waitForGlow;
		GameLogic.onUpdate -= waitForRocket;
		GameLogic.onUpdate -= despawnRocket;
		GameLogic.onUpdate -= spawnGorilla;
		
		_waitTimer = GLOW_WAIT_TIMER;
	}

	public void ShowBestDistanceSign() {
		if (_bestDistanceSign && ProfileManager.getData(ProfileData.bestDistance) != 0) {
			// The stored best distance is divided by 100 and scaled by 46 world units, so a best
			// of 250 puts the sign at x = 115, at the current ground offset.
			float x = ((float)ProfileManager.getData(ProfileData.bestDistance) / 100f) * 23f * 2f;
			float y = GameLogic.Instance.currentYoffset;
	
			_bestDistanceSign.SetActive(true);
			_bestDistanceSign.transform.position = new Vector3(x, y, 0f);
		}
	}

	public void onPickBanana(Vector3 pos,int ammount = 1, bool shouldCount = true) {

		GameObject ps = ParticlePoolManager.Instance.spawn(BKParticleId.BananaSkinParticleNormal);
		ps.transform.position = pos;

		// The score value is character multiplier times power-up multiplier times ammount, for
		// example 2 × 2 × 1 = 4, and that same value feeds every stat below.
		BKObject bk = PoolManager.Instance.spawnObject(BKId.BANANA_SCORE, pos);
		((scoreBanana)bk).bananaValue = GameLogic.Instance.mainChar.getBananaMultiplier() * PowerupManager.Instance.getPowerUpBananaMultiplier() * ammount;
	
		GameStats.addValue(Stats.GRABBED_BANANAS, ((scoreBanana)bk).bananaValue);
		if (GameLogic.Instance.mainChar.hasBeenRived()) GameStats.addValue(Stats.GRABBED_BANANAS_AFTER_REVIVE, ((scoreBanana)bk).bananaValue);

		// Only these five areas have a per-area counter; any other area adds nothing here.
		switch (GameLogic.Instance.currentAreaType) {
		case eArea.UNDERWATER:
			GameStats.addValue (Stats.GRABBED_BANANAS_UNDERWATER, ((scoreBanana)bk).bananaValue);
			break;
		case eArea.BEACH:
			GameStats.addValue (Stats.GRABBED_BANANAS_BEACH, ((scoreBanana)bk).bananaValue);
			break;
		case eArea.JUNGLE:
			GameStats.addValue (Stats.GRABBED_BANANAS_JUNGLE, ((scoreBanana)bk).bananaValue);
			break;
		case eArea.CAVE:
			GameStats.addValue (Stats.GRABBED_BANANAS_CAVE, ((scoreBanana)bk).bananaValue);
			break;
		case eArea.TREE_TOP:
			GameStats.addValue (Stats.GRABBED_BANANAS_TREETOP, ((scoreBanana)bk).bananaValue);
			break;
		}

		// shouldCount gates only the snake counter; the double-banana and magnet counters below
		// are added regardless.
		if (shouldCount) {
			if (GameLogic.Instance.mainChar.getPlayerState() == MainCharacter.PlayerState.Snake)
				GameStats.addValue (Stats.GRABBED_BANANAS_SNAKE, ((scoreBanana)bk).bananaValue);
		}
		if (GameStats.getValue(Stats.USED_DOUBLE_BANANA) == 1)
			GameStats.addValue (Stats.GRABBED_BANANAS_DOUBLE, ((scoreBanana)bk).bananaValue);
		if (PowerupManager.Instance.isMagnetActive())
			GameStats.addValue (Stats.GRABBED_BANANAS_MAGNET, ((scoreBanana)bk).bananaValue);

	}

	void UpdateOM() {
		float dt = Globals.customDt;
		updateBananaCreator (dt);
	}

	public void setBananaCreator(int numberOfBananas, float interval, float x, float y, float velX, float velY, float accX, float accY) {
		_bananaCreatorInterval = interval;
		_bananaCreatorRemainingTime = 0.0f;
		_bananaCreatorNumberOfBananas = numberOfBananas;

		_bananaCreatorPosition.Set (x, y);
		_bananaCreatorVelocity.Set (velX, velY);
		_bananaCreatorAcceleration.Set (accX, accY);
	}

	void updateBananaCreator (float dt) {
		if (_bananaCreatorNumberOfBananas <= 0) {
			return;
		}
		
		// The stream is stepped five times per frame with the full dt each time, so it moves and
		// counts down five times as fast as real time; with dt 0.02 and interval 0.1 about one
		// banana appears per frame.
		for (int i=0; i<5; i++) {

			_bananaCreatorVelocity += _bananaCreatorAcceleration * dt;
			_bananaCreatorPosition += _bananaCreatorVelocity * dt;
			
			_bananaCreatorRemainingTime -= dt;
			
			// A loop rather than an if, so several bananas can drop in one substep; with an
			// interval of zero or less, every remaining banana is emitted at once at the same
			// spot.
			while (_bananaCreatorRemainingTime <= 0f && _bananaCreatorNumberOfBananas > 0) {
				_bananaCreatorRemainingTime = _bananaCreatorInterval;
				_bananaCreatorNumberOfBananas --;
				
				PoolManager.Instance.spawnObject (BKId.BANANA_SPAWN, new Vector3 (_bananaCreatorPosition.x, _bananaCreatorPosition.y, 0.0f));
			}
		}
	}

	public void setGlow(Vector3 pos) {
		_waitTimer = GLOW_WAIT_TIMER;
		glow.transform.position = pos;
		glow.SetActive(true);
		glow.GetComponent<Animator>().SetTrigger(GameLogic.ActionHash);

		GameLogic.onUpdate += waitForGlow;

	}

	/// <summary>
	/// First stage: after 0.4 s it flips the area between beach and jungle, then hands over to
	/// waitForRocket with 0.15 s on the timer.
	/// </summary>
	void waitForGlow () {
		_waitTimer -= Globals.customDt;
		if (_waitTimer <= 0) {
			_waitTimer = GLOW_WAIT_TIMER_END;

			if (GameLogic.Instance.currentAreaType == eArea.BEACH) GameLogic.Instance.switchArea (eArea.JUNGLE);
			else if (GameLogic.Instance.currentAreaType == eArea.JUNGLE) GameLogic.Instance.switchArea (eArea.BEACH);
			else Debug.LogError("no logic for areas that are not jungle or beach for rocket");
			GameLogic.onUpdate -= waitForGlow;
			GameLogic.onUpdate += waitForRocket;
		}
	}
	
	void waitForRocket () {
		_waitTimer -= Globals.customDt;
		if (_waitTimer <= 0) {
			Vector3 pos = rocketFall.gameObject.transform.position;
			pos.x = BKCamera.Instance.cameraCenterX - 5.5f;
			pos.y = GameLogic.Instance.currentYoffset + 0.6f;
			rocketFall.gameObject.transform.position = pos;
			rocketFall.gameObject.SetActive(true);
			rocketFall.startRocketFall();
			GameLogic.onUpdate -= waitForRocket;
			GameLogic.onUpdate += spawnGorilla;
			_waitTimer = ROCKET_FALL_TIMER;
		}
	}
	void spawnGorilla () {
		_waitTimer -= Globals.customDt;
		if (_waitTimer <= 0) {
			GameLogic.Instance.mainChar.showNormalGorilla();
			GameLogic.Instance.mainChar.getMoveController().jumpToSafety(12f, 1f);
			GameLogic.onUpdate -= spawnGorilla;
			GameLogic.onUpdate += despawnRocket;
			_waitTimer = GLOW_WAIT_TIMER_END;
		}
	}
	void despawnRocket () {
		float posX = rocketFall.gameObject.transform.position.x;
		// The rocket is hidden once its x plus 9 falls behind the camera's left edge, which ends
		// the sequence.
		if (posX + 9f < BKCamera.Instance.cameraLeft) {
			rocketFall.gameObject.SetActive(false);
			GameLogic.onUpdate -= despawnRocket;
		}
	}

	void onSwitchArea(eArea area) {
		rocketFall.selectRocket(area);
	}

	int _consecutiveFrogs = 0;
	/// <summary>
	/// Counts hits in a row on BEACH_FROG; any other last-hit id resets the streak to zero without
	/// touching the stat.
	/// </summary>
	public void jumpOnFrogBananas(float impulse) {

		BKId frogId = GameLogic.Instance.mainChar.lastHitId;
		if (frogId != BKId.BEACH_FROG) {
			_consecutiveFrogs = 0;
			return;
		}

		_consecutiveFrogs ++;

		GameStats.setValue(Stats.CONSECUTIVE_FROGS, _consecutiveFrogs+1);

	}




}
