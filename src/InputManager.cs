using UnityEngine;

/// <summary>
/// Turns the touch into the run's gestures: a tap jumps, a hold jumps and glides, a swipe down
/// fast-falls and a swipe right power-dashes. A swipe is a move of SWIPE_DISTANCE (a share of the
/// screen height) before HOLD_TIME has passed.
/// </summary>
public class InputManager : Singleton<InputManager>
{
	public const float HOLD_TIME = 0.2f;
	public const float SWIPE_DISTANCE = 0.08f;

	private bool _touching;
	private bool _gestureDone;
	private bool _holding;
	private float _touchTime;
	private Vector3 _touchStart;

	public void updateInput()
	{
		if (Input.GetMouseButtonDown(0))
		{
			_touching = true;
			_gestureDone = _holding = false;
			_touchTime = 0f;
			_touchStart = Input.mousePosition;
		}
		if (!_touching)
			return;

		GameLogic logic = Singleton<GameLogic>.Instance;
		MoveController move = logic.mainChar.getMoveController();
		bool released = !Input.GetMouseButton(0);
		if (!logic.isGameRunning() || logic.isPaused())
		{
			_touching = !released;
			_gestureDone = true;
			return;
		}

		_touchTime += Time.deltaTime;
		Vector3 delta = Input.mousePosition - _touchStart;
		if (!_gestureDone && !_holding && delta.magnitude >= SWIPE_DISTANCE * Screen.height)
		{
			_gestureDone = true;
			if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
			{
				if (delta.x > 0)
					move.dash();
			}
			else if (delta.y < 0)
			{
				move.fastFall();
			}
		}
		else if (!_gestureDone && !_holding && _touchTime >= HOLD_TIME && !released)
		{
			_holding = true;
			move.hold(true);
		}

		if (released)
		{
			_touching = false;
			if (_holding)
				move.hold(false);
			else if (!_gestureDone)
				move.jump();
		}
	}
}
