/*
 * Manages the canopy section's poles and ropes: it spawns them from the pool, tracks which rope
 * the main character is riding, detects landings on ropes and recycles objects that leave the
 * camera. _gorillaRope is the rope being ridden, _ropeBeforeJump plus _ropeAvoidTimer stop the
 * character from re-grabbing the rope it just jumped off, and _lastRope decides whether a landing
 * counts as a rope change. updateCanopy is the per-frame step, and an area switch clears
 * everything through reset. showStartCanopy starts a chain of evenly spaced poles and ropes that
 * keeps growing until a regular rope is added, which is then joined to the chain by a bridging
 * rope.
 */
using UnityEngine;
using System.Collections.Generic;

public class CanopyManager : Singleton<CanopyManager> 
{
	public GameObject poleBase;
	public GameObject ropeBase;

	/// <summary>
	/// A rope is hit when its height lies between 0.8 and 1.2 above the tested y; CENTER is also
	/// reused as the minimum horizontal gap between poles.
	/// </summary>
	public const float ROPE_COLLISION_DOWN = 0.8f;
	public const float ROPE_COLLISION_HIGH = 1.2f;
    public const float ROPE_COLLISION_CENTER = 1f;

	public const float CANOPY_ROPE_AVOID_TIME = 0.3f;
    public const float EXTRA_SPEED = 0.2f;

    private const int CANOPY_TERCIARY_DIFFICULTY_LEVELS = 2;

    public const float CANOPY_MIN_FAST_FALL_DISTANCE = 0.8f;

    /// <summary>
    /// Each row is one difficulty level and -1 ends a row; getCurrentDifficulty walks a row and
    /// then moves on to the next one.
    /// </summary>
    private int[][] _canopyTerciaryDifficulties = new int[][] {
        new int[] {0,1,2,3,4, -1},
        new int[] {0,1,2,3,3,4, -1}
    };

	private List<BKObject> _poles;
	private List<CanopyRope> _ropes;
    private List<Balloon> _activeBalloons;
	private CanopyRope _gorillaRope;
	private CanopyRope _ropeBeforeJump;
    private CanopyRope _lastRope;
	private float _ropeAvoidTimer;
	private float _speedMultiplier = 1f;
    private Vector2 _extraRopeStart;
    private bool _addExtraRope;

    private float _loseRopeHeight;
    private bool _checkloseRopeHeight;

    private int _canopyTerciaryLevel;
    private int _canopyTerciarySectionIndex;

    private float startRopeHeight;
    private float startPoleHeight;
    private float lastStartPolePosition;
    private bool lastIsStartingPole;
    private bool startingCanopy;

    protected override void onAwake()
    {
        _poles = new List<BKObject>();
		_ropes = new List<CanopyRope>();
        _activeBalloons = new List<Balloon>();
        _extraRopeStart = Vector2.zero;
        GameLogic.onSwitchArea += onSwitchArea;
    }

	/// <summary>
	/// Returns every pole, rope and balloon to the pool and clears the lists, so stale objects from
	/// the previous area cannot be hit or drawn.
	/// </summary>
	public void reset()
	{
        resetInstanceVariables();
		for(int i = 0; i < _poles.Count; ++i)
		{
			_poles[i].onStore();
			PoolManager.Instance.store(_poles[i].gameObject);
		}
		_poles.Clear();

		for(int i = 0; i < _ropes.Count; ++i)
		{
			_ropes[i].resetRope();
			_ropes[i].onStore();
			PoolManager.Instance.store(_ropes[i].gameObject);
		}
		_ropes.Clear();

        for (int i = 0; i < _activeBalloons.Count; ++i)
        {
            _activeBalloons[i].StoreIntoPool();
        }
        _activeBalloons.Clear();
	}

    public void resetInstanceVariables()
    {
        _gorillaRope = null;
        _ropeBeforeJump = null;
        _ropeAvoidTimer = 0f;
        _speedMultiplier = 1f;
        _extraRopeStart = Vector2.zero;
        _addExtraRope = false;
        _canopyTerciaryLevel = 0;
        _canopyTerciarySectionIndex = 0;
        _lastRope = null;
        startingCanopy = false;
        lastIsStartingPole = false;
    }

	// Create and add a new pole object
	public void addPole(Vector2 position, bool isStartPole = false)
	{
        // Poles closer than one unit horizontally to an existing pole are dropped, except directly
        // after a starting pole, so the start chain is never blocked by its own poles.
        if (!lastIsStartingPole)
        {
            for (int i = 0; i < _poles.Count; ++i)
            {
                float x = _poles[i].transform.position.x;
                if (Mathf.Abs(position.x - x) < CanopyManager.ROPE_COLLISION_CENTER)
                {
                    return;
                }
            }
        }

		BKObject pole = PoolManager.Instance.spawnObject(BKId.CANOPY_POLE_VISUAL, position);
		pole.transform.parent = transform;
		_poles.Add(pole);

        lastIsStartingPole = isStartPole;
	}

	// Create and add a new rope object
	public void addRope(Vector2 start, Vector2 end, bool isStart = false)
    {
        // Ropes are stored left to right because every span test here assumes startPoint.x <= x <=
        // endPoint.x.
        if (end.x < start.x)
        {
            Vector2 temp = start;
            start = end;
            end = temp;
        }


		CanopyRope rope = PoolManager.Instance.spawnObject(BKId.CANOPY_ROPE, start) as CanopyRope;
		rope.transform.parent = transform;

		rope.configureRope(start, end);

        _ropes.Add(rope);

        if (isStart)
        {
            // Remembers where the start chain ends so the next regular rope can be joined to it.
            _extraRopeStart = end;
            _addExtraRope = true;
        }
        else if (_addExtraRope)
        {
            // The flag is cleared before the recursive call; otherwise that call, which is not a
            // start rope, would enter this branch again and recurse without end. Example: chain
            // end (26,4.6), new rope from (30,5) gives a bridge from (26,4.6) to (30,5).
            _addExtraRope = false;
            addRope(_extraRopeStart, start);
            startingCanopy = false;
        }
	}

    // Check if there is a collision between a position and a rope
	public bool checkRopeCollision(Vector2 position)
	{
		// Returns the first rope in list order that passes the checks, not the nearest one, and
		// makes it the ridden rope.
		for(int i = 0; i < _ropes.Count; ++i)
		{
			CanopyRope rope = _ropes[i];
			Vector2 startPoint = rope.startPoint;
			Vector2 endPoint = rope.endPoint;

            if(startPoint.x > position.x || endPoint.x < position.x) continue;

            float ropeHigh = rope.getRopeHigh(position.x);
            if(ropeHigh >= position.y + ROPE_COLLISION_DOWN 
                && ropeHigh <= position.y + ROPE_COLLISION_HIGH )
			{
                // The rope just jumped off is ignored until the avoid timer started in loseRope
                // runs out.
                if (rope == _ropeBeforeJump)
                    continue;

				// After a fast fall, only a rope at least 0.8 below the rope that was left is
				// accepted; the check turns off with the first rope that qualifies.
				if(_checkloseRopeHeight && _loseRopeHeight - ropeHigh < CanopyManager.ROPE_COLLISION_DOWN)
					continue;
				_checkloseRopeHeight = false;

                if(_lastRope != null && _lastRope != rope) 
                {
                    float ropeDistanceX = Mathf.Abs(rope.startPoint.x - _lastRope.endPoint.x) ;
                    float ropeDistanceY = Mathf.Abs(rope.startPoint.y - _lastRope.endPoint.y);
                    // Moving onto a rope whose start lies within 1 unit in x and 0.1 in y of the
                    // last rope's end counts as the same line, so no stat or sound fires. Example:
                    // last end (10,3), new start (10.5,3.05) stays silent.
                    if(!(ropeDistanceX < 1 && ropeDistanceY < 0.1f))
                    {
                        GameStats.addValue(Stats.CANOPY_ROPE_CHANGED, 1);
						FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.SnakeHitVine);
                    }                    
                }   
                else
                {
                    GameStats.addValue(Stats.CANOPY_ROPE_CHANGED, 1);
					FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.SnakeHitVine);
                }
                
				_gorillaRope = rope;
                _lastRope = rope;

				return true;
			}
		}

		return false;
	}

    /// <summary>
    /// Returns the rope directly below the position with the smallest vertical gap, or null when no
    /// rope spanning x lies at or below it.
    /// </summary>
    public CanopyRope getClosestRope(Vector2 position)
    {
        float distance = 10000;
        CanopyRope closestRope = null;

        for (int i = 0; i < _ropes.Count; ++i)
        {
            CanopyRope rope = _ropes[i];
            Vector2 startPoint = rope.startPoint;
            Vector2 endPoint = rope.endPoint;
            if (startPoint.x > position.x || endPoint.x < position.x) continue;

            float ropeHigh = rope.getRopeHigh(position.x);
            float d = position.y - ropeHigh;
            if (d >= 0 && d < distance)
            {
                distance = d;
                closestRope = rope;
            }
        }

        return closestRope;
    }

    // Return the high of the rope at a position in the x axis
	public float getRopeHigh(float posX)
	{
		// Assumes a rope is being ridden; with _gorillaRope null this throws, so call isOnRope
		// first.
		return _gorillaRope.getRopeHigh(posX);
	}

    // Check if an object = is on a rope
	// If not lose the rope and reset collider
	public bool isOnRope(float posX)
	{
		if(_gorillaRope == null)
			return false;
			
		// Passing the right end of the rope drops it through loseRope(false), which also makes the
		// character fall.
		if(posX > _gorillaRope.endPoint.x)
		{
			loseRope(false);
			return false;
		}
		return true;
	}

    // Force snake to be on a rope
	public void forceRope(float posX)
	{
		// Attaches to the first rope spanning posX whatever its height, and leaves the state
		// unchanged if none spans it.
		for(int i = 0; i < _ropes.Count; ++i)
		{
			CanopyRope rope = _ropes[i];
			Vector2 startPoint = rope.startPoint;
			Vector2 endPoint = rope.endPoint;

			if(startPoint.x > posX || endPoint.x < posX) continue;

			_gorillaRope = rope;
			_lastRope = rope;
			return;
		}
	}

    // Lose the current rope
	public void loseRope(bool force, bool isFastFall = false)
	{
		_checkloseRopeHeight = false;
        // For a fast fall, records the height of the rope being left at the character's x (the
        // jumped-from rope while its avoid window lasts), so checkRopeCollision only accepts a
        // clearly lower rope.
        if (isFastFall)
        {
            if (_ropeAvoidTimer > 0)
            {
                _loseRopeHeight = _ropeBeforeJump.getRopeHigh(GameLogic.Instance.mainChar.getPosition().x);
                _checkloseRopeHeight = true;
            }
            else
            {
                if (_gorillaRope != null)
                {
                    _loseRopeHeight = _gorillaRope.getRopeHigh(GameLogic.Instance.mainChar.getPosition().x);
                    _checkloseRopeHeight = true;
                }
            }
        }


        if (_gorillaRope == null)
            return;

		// A forced loss is a jump: the rope is remembered and ignored for 0.3 seconds so the
		// character does not catch it again at once. Otherwise the character is told to fall.
		if(force)
		{
			_ropeBeforeJump = _gorillaRope;
			_ropeAvoidTimer = CANOPY_ROPE_AVOID_TIME;
			
		}
		else
		{
            GameLogic.Instance.mainChar.fallFromRope();
		}

		_gorillaRope = null;
	}

    // Update the canopy
    //      Check for poles and ropes and erase when they are off the screen
	public void updateCanopy()
	{
		// The countdown uses Globals.customDt, so it follows the game's own time step rather than
		// Unity's frame time.
		float dt = Globals.customDt;
		_ropeAvoidTimer -= dt;
		if(_ropeAvoidTimer <= 0)
		{
            _ropeBeforeJump = null;
		}

        // Keeps extending the start chain one pole ahead whenever the camera's right edge passes
        // the last start pole, until a regular rope arrives or endStartCanopy runs.
        if (startingCanopy && _addExtraRope && lastStartPolePosition < Singleton<BKCamera>.Instance.cameraRight)
        {
            addStartPole();
        }

		float cameraLimit = Singleton<BKCamera>.Instance.cameraLeft;
		// Objects are removed only once they are more than one unit past the camera's left edge;
		// the loops run backwards so RemoveAt does not skip elements.
		float maxRight = cameraLimit - 1;

		for(int i = _ropes.Count - 1; i >= 0; --i)
        {
			CanopyRope rope = _ropes[i];
			if(rope.endPoint.x < maxRight)
			{
				rope.resetRope();
				rope.onStore();
				PoolManager.Instance.store(rope.gameObject);
				_ropes.RemoveAt(i);
			}
		}

		for(int i = _poles.Count - 1; i >= 0; --i)
		{
			BKObject pole = _poles[i];
			float poleX = pole.transform.position.x;
			if(poleX < maxRight)
			{
				pole.onStore();
				PoolManager.Instance.store(pole.gameObject);
				_poles.RemoveAt(i);
            }
		}
	}

    /// <summary>
    /// Clears content ahead of the camera instead of behind it: ropes starting past the right edge
    /// are recycled, poles are kept only up to one unit past the furthest remaining rope end, and
    /// balloons past the right edge go back to the pool. With no ropes left, maxRight becomes 1, so
    /// every pole at x &gt;= 1 is removed. Rope tracking then resets.
    /// </summary>
    public void removeOffScreenObjects()
	{
		float cameraLimit = Singleton<BKCamera>.Instance.cameraRight;
        float maxRight = 0;

		for(int i = _ropes.Count - 1; i >= 0; --i)
        {
			CanopyRope rope = _ropes[i];
			if(rope.startPoint.x > cameraLimit)
			{
				rope.resetRope();
				rope.onStore();
				PoolManager.Instance.store(rope.gameObject);
				_ropes.RemoveAt(i);
			}
            else
            {
                if(maxRight < rope.endPoint.x)
                {
                    maxRight = rope.endPoint.x;
                }
            }
		}

        maxRight += 1;

        for (int i = _poles.Count - 1; i >= 0; --i)
		{
			BKObject pole = _poles[i];
            float poleX = pole.transform.position.x;
            if (poleX >= maxRight)
			{
				pole.onStore();
				PoolManager.Instance.store(pole.gameObject);
				_poles.RemoveAt(i);
            }
		}

        for (int i = _activeBalloons.Count - 1; i >= 0; --i)
        {
            Balloon balloon = _activeBalloons[i];
            
            if(balloon.transform.position.x > cameraLimit)
            {
                balloon.StoreIntoPool();
            }
        }

        resetInstanceVariables();
	}

    // Returns the multiplier for the run speed
    public float getSpeedMultiplier()
    {
        // The rope's rotation is clamped to [-10,10] and inverted, which gives a multiplier
        // between 0.8 and 1.2. Example: rotation -5 gives 1 + 0.2*5/10 = 1.1, and rotation 10
        // gives 0.8. Off a rope the last computed value is returned, which is 1 after a reset.
        if (_gorillaRope != null)
        {
            float rotation = _gorillaRope.rotation;
            rotation = Mathf.Clamp(rotation, -10, 10);
            rotation *= -1;
            _speedMultiplier = 1 + EXTRA_SPEED * rotation / 10;
        }

        return _speedMultiplier;
    }

    // Returns the correct difficulty for the current section of terciary in terciary levels
    public int getCurrentDifficulty()
    {
        // Example: level 0 returns 0,1,2,3,4; the sixth call reads -1, moves to level 1 and
        // returns its first 0. Past the last row the level stays clamped there and the row
        // restarts from index 0.
        int returnDifficulty = _canopyTerciaryDifficulties[_canopyTerciaryLevel][_canopyTerciarySectionIndex];
        if (returnDifficulty == -1)
        {
            _canopyTerciaryLevel = Mathf.Min(_canopyTerciaryLevel + 1, (_canopyTerciaryDifficulties.Length - 1));
            _canopyTerciarySectionIndex = 0;
            returnDifficulty = _canopyTerciaryDifficulties[_canopyTerciaryLevel][_canopyTerciarySectionIndex];
        }

        _canopyTerciarySectionIndex++;

        return returnDifficulty;
    }

    public void addActiveBalloon(Balloon balloon)
    {
        _activeBalloons.Add(balloon);
    }

    public void removeActiveBalloon(Balloon balloon)
    {
        _activeBalloons.Remove(balloon);
    }

    private void onSwitchArea(eArea area)
    {
        reset();
    }

    public void showStartCanopy(Vector2 snakePos)
    {
        // The rope is 0.38 below the snake and the poles 2.43 below the rope. Example: snake at
        // (20,5) gives rope y 4.62, pole y 2.19, poles at x 20 and 26, and a rope between them.
        startRopeHeight = snakePos.y - 0.38f;
        startPoleHeight = startRopeHeight - 2.43f;
        lastStartPolePosition = snakePos.x;
        addPole(new Vector2(lastStartPolePosition, startPoleHeight), true);
        addStartPole();
        startingCanopy = true;
    }

    /// <summary>
    /// Stops only the extension; a pending bridge is still added by the next regular rope because
    /// _addExtraRope is left set.
    /// </summary>
    public void endStartCanopy()
    {
        startingCanopy = false;
    }

    private const float DISTANCE_BETWEEN_POLES = 6f;

    private void addStartPole()
    {
        // Poles are marked as starting poles so the following pole skips the spacing check, and
        // the rope is a start rope so the chain end moves to the new pole.
        float newStartPole = lastStartPolePosition + DISTANCE_BETWEEN_POLES;
        addPole(new Vector2(newStartPole, startPoleHeight), true);
        Vector2 start = new Vector2(lastStartPolePosition, startRopeHeight);
        Vector2 end = new Vector2(newStartPole, startRopeHeight);
        addRope(start, end, true);
        lastStartPolePosition = newStartPole;
    }
}
