/*
 * Each frame updateMove advances timers, eases the horizontal speed towards a target and then
 * either follows a CanopyManager rope or applies gravity and lands on the floor found by getFloor.
 * Input methods such as jump, fastFall, hold and dash only change velocity and flags, which the
 * next updateMove acts on. The allowed-control flags are static, so they are shared by every
 * instance and outlive a reset. Floor checks scan SpawnManager's active list for in-use platforms,
 * starting from the character's safe floor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the character during a run with plain kinematics: it runs right towards its desired
/// velocity (which creeps up with time), falls with gravity onto the highest platform under it,
/// jumps (about 0.7 s in the air), fast-falls, glides while held, hangs on canopy ropes and dashes.
/// Which controls are allowed is static, so the tutorial can grant them one by one.
/// </summary>
public class MoveController : MonoBehaviour
{
	const float GRAVITY = 24f;
	const float JUMP_VELOCITY = 8.4f;
	const float FAST_FALL_VELOCITY = 14f;
	const float GLIDE_FALL_VELOCITY = 1f;
	const float ACCELERATION = 8f;
	const float START_VELOCITY = 4.2f;
	const float MAX_VELOCITY = 10f;
	const float VELOCITY_GAIN = 0.025f;
	const float TACKLE_TIME = 1.2f;
	const float TACKLE_FACTOR = 1.6f;
	const float CHEETA_FACTOR = 2.5f;
	const float GROUND_TOLERANCE = 0.05f;

	public enum PlayerStates { Run, Jump, Fall, FastFall, Glide, Tackle, Rope }

	public static event GameLogic.simpleDelegate onStartJump;
	public static event GameLogic.simpleDelegate onStartFastFall;
	public static event GameLogic.simpleDelegate onEndGlide;
	public static event GameLogic.simpleDelegate onEndTackle;
	public static event GameLogic.simpleDelegate onStartDash;

	private static bool _jumpOn, _fastFallOn, _glideOn, _dashOn;

	private MainCharacter _mainChar;
	private Transform _cachedTransform;
	private Vector2 _velocity;
	private float _desiredVelocity = START_VELOCITY;
	private float _tackleTimer;
	private float _safeTimer;
	private bool _onGround = true;
	private bool _onRope;
	private bool _fastFalling;
	private bool _holding;
	private bool _gliding;
	private bool _stopped;

	void Awake()
	{
		_mainChar = GetComponent<MainCharacter>();
		_cachedTransform = transform;
	}

	public static void onInput(bool enabled)
	{
		// Turns all four controls on or off together; the add and remove methods change one
		// control each.
		_jumpOn = _fastFallOn = _glideOn = _dashOn = enabled;
	}

	public void addJumpInput()
	{
		_jumpOn = true;
	}

	public void addFastFall()
	{
		_fastFallOn = true;
	}

	public void addGlide()
	{
		_glideOn = true;
	}

	public void addDash()
	{
		_dashOn = true;
	}

	public void removeDash()
	{
		_dashOn = false;
	}

	public Vector2 getVelocity()
	{
		return _velocity;
	}

	public bool isGliding()
	{
		return _gliding;
	}

	public bool isOnGround()
	{
		return _onGround;
	}

	public bool isSafe()
	{
		return _safeTimer > 0;
	}

	public float getDesiredVelocity()
	{
		return _desiredVelocity;
	}

	public void setDesiredVelocity(float velocity)
	{
		_desiredVelocity = velocity;
	}

	public PlayerStates getMoveState()
	{
		// The order sets priority: a tackle is reported even while on a rope or the ground, and a
		// rope beats the ground.
		if (_tackleTimer > 0) return PlayerStates.Tackle;
		if (_onRope) return PlayerStates.Rope;
		if (_onGround) return PlayerStates.Run;
		if (_fastFalling) return PlayerStates.FastFall;
		if (_gliding) return PlayerStates.Glide;
		return _velocity.y > 0 ? PlayerStates.Jump : PlayerStates.Fall;
	}

	public void stopPlayerMovement()
	{
		_stopped = true;
		// Velocity stays zero after startPlayerMovement, so the run speeds up again from rest
		// through MoveTowards.
		_velocity = Vector2.zero;
	}

	public void startPlayerMovement()
	{
		_stopped = false;
	}

	public void resetMove(bool fullreset)
	{
		if (_tackleTimer > 0)
			endTackle();
		endGlide();
		// A revive runs on at the speed the run had reached.
		_velocity = fullreset ? Vector2.zero : new Vector2(_desiredVelocity, 0f);
		_onGround = true;
		_onRope = _fastFalling = _holding = false;
		_safeTimer = 0f;
		if (fullreset)
			_desiredVelocity = START_VELOCITY;
	}

	public void stumble()
	{
		// Only horizontal speed is lost; updateMove accelerates back towards the target at
		// ACCELERATION per second.
		_velocity.x = 0f;
	}

	public void jump()
	{
		// A jump needs the ground or a rope under him, so there is no jump in mid-air.
		if (!_jumpOn || _stopped || !(_onGround || _onRope))
			return;
		if (_onRope)
			Singleton<CanopyManager>.Instance.loseRope(true);
		_onGround = _onRope = false;
		_velocity.y = JUMP_VELOCITY;
		GameStats.addValue(Stats.JUMPS_PLAYER, 1);
		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.Jump);
		if (onStartJump != null)
			onStartJump();
	}

	public void fastFall()
	{
		if (!_fastFallOn || _stopped)
			return;
		if (_onRope)
		{
			Singleton<CanopyManager>.Instance.loseRope(true, true);
			_onRope = false;
		}
		_fastFalling = true;
		endGlide();
		// Min keeps a fall that is already faster than FAST_FALL_VELOCITY.
		_velocity.y = Mathf.Min(_velocity.y, -FAST_FALL_VELOCITY);
		if (Singleton<GameLogic>.Instance.currentAreaType == eArea.UNDERWATER)
			GameStats.addValue(Stats.SWIPEDOWN_UNDERWATER, 1);
		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.SwipeDown);
		if (onStartFastFall != null)
			onStartFastFall();
	}

	/// <summary>
	/// A held touch jumps from the ground and glides whenever falling, until released.
	/// </summary>
	public void hold(bool pressed)
	{
		_holding = pressed;
		if (pressed)
			jump();
		else
			endGlide();
	}

	/// <summary>
	/// The power dash: needs the power-dash bar full and spends it.
	/// </summary>
	public void dash()
	{
		// A running tackle blocks a new dash, so the bar is not spent just to restart the timer.
		if (!_dashOn || _tackleTimer > 0 || !Singleton<PowerupManager>.Instance.isPowerDashReady())
			return;
		Singleton<PowerupManager>.Instance.setPowerDashValue(0f);
		GameStats.addValue(Stats.USED_POWER_DASHES, 1);
		startTackle();
		if (onStartDash != null)
			onStartDash();
	}

	public void startTackle()
	{
		_tackleTimer = TACKLE_TIME;
		Singleton<GuiController>.Instance.hudOnTackleStart();
	}

	private void endTackle()
	{
		_tackleTimer = 0f;
		Singleton<GuiController>.Instance.hudOnTackleEnd();
		if (onEndTackle != null)
			onEndTackle();
	}

	private void endGlide()
	{
		if (!_gliding)
			return;
		_gliding = false;
		if (onEndGlide != null)
			onEndGlide();
	}

	public void leaveRope()
	{
		_onRope = false;
		_velocity.y = 0f;
	}

	/// <summary>
	/// Throws the character up at jumpVelocity; for safeTime seconds the area floor holds him
	/// wherever he is.
	/// </summary>
	public void jumpToSafety(float jumpVelocity, float safeTime)
	{
		if (_onRope)
			Singleton<CanopyManager>.Instance.loseRope(true);
		_onGround = _onRope = _fastFalling = false;
		_velocity.y = jumpVelocity;
		_safeTimer = safeTime;
	}

	public void updateMove(float dt)
	{
		// The safe timer ticks down even while stopped and may go below zero; isSafe only checks
		// it is positive.
		_safeTimer -= dt;
		if (_tackleTimer > 0)
		{
			_tackleTimer -= dt;
			if (_tackleTimer <= 0)
				endTackle();
		}
		// Timers tick before this return, so a tackle still ends while movement is stopped.
		if (_stopped)
			return;

		// The creep is 0.025 per second: from 4.2 it reaches the 10 cap after (10 - 4.2) / 0.025 =
		// 232 seconds.
		_desiredVelocity = Mathf.Min(_desiredVelocity + VELOCITY_GAIN * dt, MAX_VELOCITY);
		float targetVelocity = _desiredVelocity;
		// Factors multiply: at the cap, a tackle on a cheetah aims for 10 * 1.6 * 2.5 = 40.
		if (_tackleTimer > 0)
			targetVelocity *= TACKLE_FACTOR;
		if (_mainChar.isOnCheeta())
			targetVelocity *= CHEETA_FACTOR;
		if (_onRope)
			targetVelocity *= Singleton<CanopyManager>.Instance.getSpeedMultiplier();
		// At 8 per second, speeding up from rest to 4.2 takes 0.525 seconds.
		_velocity.x = Mathf.MoveTowards(_velocity.x, targetVelocity, ACCELERATION * dt);

		Vector3 pos = _cachedTransform.position;
		pos.x += _velocity.x * dt;
		CanopyManager canopy = Singleton<CanopyManager>.Instance;
		// Running past the rope's end makes isOnRope drop him (fallFromRope).
		if (_onRope)
			_onRope = canopy.isOnRope(pos.x);
		if (_onRope)
		{
			// He hangs ROPE_COLLISION_CENTER below the rope's height at his x, so he follows its
			// shape.
			pos.y = canopy.getRopeHigh(pos.x) - CanopyManager.ROPE_COLLISION_CENTER;
		}
		else
		{
			_velocity.y -= GRAVITY * dt;
			// Gliding needs a held touch and a descent; it then caps the fall at 1 per second.
			bool glide = _glideOn && _holding && !_onGround && !_fastFalling && _velocity.y < 0;
			if (!glide)
				endGlide();
			_gliding = glide;
			if (_gliding)
				_velocity.y = Mathf.Max(_velocity.y, -GLIDE_FALL_VELOCITY);
			if (_fastFalling)
				_velocity.y = Mathf.Min(_velocity.y, -FAST_FALL_VELOCITY);

			// The floor is looked up at the height before this frame's move, so a platform top
			// passed during a fast fall still catches him instead of being skipped.
			float floor = getFloor(pos.x, pos.y);
			pos.y += _velocity.y * dt;
			// Requiring a non-positive vertical speed keeps a rising jump from snapping onto a
			// platform.
			_onGround = _velocity.y <= 0 && pos.y <= floor;
			if (_onGround)
			{
				pos.y = floor;
				_velocity.y = 0f;
				_fastFalling = false;
			}
			else if (_velocity.y < 0 && canopy.checkRopeCollision(pos))
			{
				_onRope = true;
				_fastFalling = false;
				_velocity.y = 0f;
				pos.y = canopy.getRopeHigh(pos.x) - CanopyManager.ROPE_COLLISION_CENTER;
				GameStats.addValue(Stats.GRABBED_ROPES, 1);
			}
		}
		_cachedTransform.position = pos;
	}

	/// <summary>
	/// The top of the highest platform under x that is not above y (plus a small tolerance).
	/// </summary>
	private float getFloor(float x, float y)
	{
		// Starting from the safe floor, only higher platform tops replace it, so the highest one
		// wins.
		float floor = _mainChar.getSafeFloor();
		List<BKObject> objects = Singleton<SpawnManager>.Instance.activeList;
		for (int i = 0; i < objects.Count; i++)
		{
			Platform platform = objects[i] as Platform;
			if (platform == null || !platform.inUse)
				continue;
			Vector3 pos = platform.transform.position;
			// A platform spans from its x to x + width; its top may be up to GROUND_TOLERANCE
			// above y and still count, e.g. a top at 2.03 holds a character at 2.0.
			if (x >= pos.x && x <= pos.x + platform.width && pos.y <= y + GROUND_TOLERANCE && pos.y > floor)
				floor = pos.y;
		}
		return floor;
	}
}
