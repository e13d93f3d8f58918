using UnityEngine;

/// <summary>
/// The runner (the object tagged Player). Its position is its feet; MoveController moves it each
/// frame of a run. It rides animals and boosts, and dies by crashing, falling into a pit or the
/// water, the banana wave or the crocodile: a death sets deathType and the DEATH_TYPE stat and
/// ends the run through GameLogic.GameOver.
/// </summary>
public class MainCharacter : MonoBehaviour
{
	public const float HALF_WIDTH = 0.25f;
	public const float HEIGHT = 0.88f;
	const float PIT_DEPTH = 1.5f;
	const float CHEETA_TIME = 3f;
	const float RAINBOW_TIME = 10f;
	const float SAFETY_JUMP_VELOCITY = 12f;
	const float SAFETY_TIME = 1f;

	public enum PlayerState { Normal, Toucan, Hog, Snake, Rocket, TripDeath, Turtle }

	/// <summary>
	/// Saved in Stats.DEATH_TYPE: BananaBeatsGorilla watches 1 and LoseGround 2 (with TripDeath).
	/// </summary>
	public enum DeathType { None, BananaBall, Crash, Water, Crocodile }

	public Collider2D playerCollider;
	public GameObject normalGorilla;
	[HideInInspector]
	public DeathType deathType;
	[HideInInspector]
	public BKId lastHitId;

	private MoveController _move;
	private Transform _cachedTransform;
	private Vector3 _startPosition;
	private PlayerState _playerState;
	private bool _extraLife;
	private bool _revived;
	private bool _waterBounced;
	private bool _hidden;
	private float _rideTimer;
	private float _cheetaTimer;
	private float _rainbowTimer;

	public float horizontalVelocity
	{
		get { return _move.getVelocity().x; }
	}

	void Awake()
	{
		_cachedTransform = transform;
		_move = GetComponent<MoveController>();
		_startPosition = _cachedTransform.position;
	}

	void OnEnable()
	{
		GameLogic.onGameUpdate += updateCharacter;
		GameLogic.onGameReset += resetCharacter;
	}

	void OnDisable()
	{
		GameLogic.onGameUpdate -= updateCharacter;
		GameLogic.onGameReset -= resetCharacter;
	}

	/// <summary>
	/// A full reset goes back to the start; a revive stands up on the floor where the run stopped.
	/// </summary>
	private void resetCharacter(bool fullreset)
	{
		deathType = DeathType.None;
		_playerState = PlayerState.Normal;
		_rideTimer = _cheetaTimer = _rainbowTimer = 0f;
		showNormalGorilla();
		_move.resetMove(fullreset);
		_revived = !fullreset;
		if (fullreset)
		{
			_waterBounced = false;
			_cachedTransform.position = _startPosition;
		}
		else
		{
			Vector3 pos = _cachedTransform.position;
			pos.y = Singleton<GameLogic>.Instance.currentYoffset;
			_cachedTransform.position = pos;
		}
	}

	public MoveController getMoveController()
	{
		return _move;
	}

	public MoveController.PlayerStates getMoveState()
	{
		return _move.getMoveState();
	}

	public PlayerState getPlayerState()
	{
		return _playerState;
	}

	public void setPlayerState(PlayerState state)
	{
		_playerState = state;
	}

	public Vector2 getPosition()
	{
		Vector3 pos = _cachedTransform.position;
		return new Vector2(pos.x, pos.y);
	}

	public float getDesiredVelocity()
	{
		return _move.getDesiredVelocity();
	}

	public void setVisible(bool visible)
	{
		normalGorilla.SetActive(visible);
	}

	/// <summary>
	/// While hidden (riding the rocket) the character can neither die nor fall.
	/// </summary>
	public void hideNormalGorilla()
	{
		normalGorilla.SetActive(false);
		_hidden = true;
	}

	public void showNormalGorilla()
	{
		normalGorilla.SetActive(true);
		_hidden = false;
	}

	public void startRunning()
	{
		_move.startPlayerMovement();
		MoveController.onInput(true);
		if (!_revived && Singleton<PowerupManager>.Instance.hasBananaDash())
		{
			GameStats.addValue(Stats.USED_BANANA_DASH, 1);
			_move.startTackle();
		}
	}

	public void startCheeta(bool doubleBoost)
	{
		_cheetaTimer = doubleBoost ? 2 * CHEETA_TIME : CHEETA_TIME;
	}

	public bool isAlive()
	{
		return deathType == DeathType.None;
	}

	public bool isOnAnimal()
	{
		return _rideTimer > 0;
	}

	public bool isOnTurtle()
	{
		return isOnAnimal() && _playerState == PlayerState.Turtle;
	}

	public bool isOnCheeta()
	{
		return _cheetaTimer > 0;
	}

	/// <summary>
	/// The world has no water streams, so the character is never carried by one.
	/// </summary>
	public bool isOnStream()
	{
		return false;
	}

	public bool isTackling()
	{
		return _move.getMoveState() == MoveController.PlayerStates.Tackle;
	}

	public void hasExtraLives(bool extraLife)
	{
		_extraLife = extraLife;
	}

	public bool hasBeenRived()
	{
		return _revived;
	}

	public int getBananaMultiplier()
	{
		return _rainbowTimer > 0 ? 2 : 1;
	}

	public void eatRainbowBanana()
	{
		_rainbowTimer = RAINBOW_TIME;
	}

	/// <summary>
	/// The lowest the character can go: the area floor while riding or safe, else no limit.
	/// </summary>
	public float getSafeFloor()
	{
		if (isOnAnimal() || _hidden || _move.isSafe())
			return Singleton<GameLogic>.Instance.currentYoffset;
		return float.MinValue;
	}

	public bool rideAnimal(PlayerState state, float time)
	{
		if (!isAlive() || _hidden || isOnAnimal())
			return false;
		_playerState = state;
		_rideTimer = time;
		return true;
	}

	private void endRide()
	{
		_rideTimer = 0f;
		bool turtle = _playerState == PlayerState.Turtle;
		_playerState = PlayerState.Normal;
		if (turtle)
			Singleton<SceneManager>.Instance.onTurtleEnd();
		else
			Singleton<SceneManager>.Instance.onAnimalEnd();
	}

	public void fallFromRope()
	{
		_move.leaveRope();
	}

	private void updateCharacter()
	{
		if (!isAlive())
			return;

		float dt = Globals.customDt;
		_cheetaTimer -= dt;
		_rainbowTimer -= dt;
		if (_rideTimer > 0)
		{
			_rideTimer -= dt;
			if (_rideTimer <= 0)
				endRide();
		}

		_move.updateMove(dt);
		if (_cachedTransform.position.y < Singleton<GameLogic>.Instance.currentYoffset - PIT_DEPTH)
			fallIntoPit();
	}

	/// <summary>
	/// The water bounce utility (once a run), then a lucky charm, throw him back up; else he drowns.
	/// </summary>
	private void fallIntoPit()
	{
		if (Singleton<PowerupManager>.Instance.hasWaterBounce() && !_waterBounced)
		{
			_waterBounced = true;
			GameStats.addValue(Stats.BOUNCES_WATER, 1);
		}
		else if (_extraLife)
		{
			_extraLife = false;
			Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.LuckyCharmHit);
		}
		else
		{
			Singleton<GameLogic>.Instance.deathByWater();
			die(DeathType.Water);
			return;
		}
		_move.jumpToSafety(SAFETY_JUMP_VELOCITY, SAFETY_TIME);
	}

	public void hitObstacle(Obstacle obstacle)
	{
		if (!isAlive() || _hidden || _move.isSafe())
			return;

		lastHitId = obstacle.bkId;
		GameStats.addValue(Stats.COLLISION_WITH_OBSTACLES, 1);
		if (obstacle.hitStat != Stats.NONE)
			GameStats.addValue(obstacle.hitStat, 1);
		if (isOnTurtle())
			GameStats.addValue(Stats.TURTLE_COLLISION_WITH_OBSTACLE, 1);

		if (isTackling())
		{
			GameStats.addValue(Stats.TACKLED_OBSTACLES, 1);
		}
		else if (!isOnCheeta() && !isOnTurtle())
		{
			if (isOnAnimal())
			{
				endRide();
			}
			else if (_extraLife)
			{
				_extraLife = false;
				_move.stumble();
				Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.LuckyCharmHit);
			}
			else
			{
				Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.SolidHit);
				Singleton<MusicManager>.Instance.playDeathSound();
				die(DeathType.Crash);
				return;
			}
		}
		obstacle.smash();
	}

	public void caughtByWave()
	{
		if (!isAlive())
			return;
		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.BananaWaveDeath);
		Singleton<MusicManager>.Instance.playDeathSound();
		die(DeathType.BananaBall);
	}

	public void bittenByCrocodile()
	{
		if (!isAlive() || _hidden)
			return;
		Singleton<MusicManager>.Instance.playDeathSound();
		die(DeathType.Crocodile);
	}

	private void die(DeathType type)
	{
		if (type == DeathType.Crash)
			_playerState = PlayerState.TripDeath;
		deathType = type;
		_move.stopPlayerMovement();
		GameStats.setValue(Stats.DEATH_TYPE, (int)type);
		Singleton<GameLogic>.Instance.GameOver();
	}
}
