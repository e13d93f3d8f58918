/*
 * Drives the crocodile that chases the character underwater, stepped each game update with
 * Globals.customDt. Each step recomputes a desired speed from the character's speed and the
 * crocodile's place relative to the camera. It then eases toward that speed, moves only while less
 * than 2 units ahead of the character, and lerps its height toward the character's. A timer plays
 * a periodic bite, large height gaps trigger snap attacks, and reaching the character at the same
 * height starts the final attack that calls bittenByCrocodile. reset, run on enable, restores the
 * starting state.
 */
using UnityEngine;

public class WaterCrocodile : Singleton<WaterCrocodile>
{
    public Animator animator;
    
    /// <summary>
    /// Seconds between idle bites; reset starts the timer full, so the first step bites at once
    /// unless an attack is running.
    /// </summary>
    private const float TIME_FOR_BITING = 15;
    /// <summary>
    /// Seconds an attack lasts; _attacking clears once _attackingTimer reaches it, and the final
    /// bite lands from 0.66 of it onward.
    /// </summary>
    private const float ATTACK_ANIM_LENGTH = 1;

    private const float CROCODILE_OFFSCREEN_ACCELERATION = 0.9f;
    /// <summary>
    /// How close behind the character the crocodile may get; any closer and setVelocity clamps it
    /// back and matches the character's speed.
    /// </summary>
    private const float CROCODILE_GORILA_MARGIN = 0.6f;
    private const float CROCODILE_ONSCREEN_ACCELERATION = 0.048f;

    private bool _visible;
    private Vector2 _position = new Vector2();
    private Vector2 _velocity = new Vector2();
    private float _desiredVelocity;

    private float _timeToAttackTheAir;

    private bool _attacking = false;
    private float _attackingTimer;
    private bool _finalAttacking;
    /// <summary>
    /// Rearmed only after the height gap closes to 2.4 or less, so one long gap gives one snap.
    /// </summary>
    private bool _canDistanceAttackAgain;
    /// <summary>
    /// True when the last setVelocity added no catch-up speed; only then do obstacle hits slow the
    /// crocodile.
    /// </summary>
    private bool _onScreenMode;
    /// <summary>
    /// Set on the first step while the character is on a stream; makes speed ease six times faster.
    /// </summary>
    private bool _boosted;
    private Vector3 _headPosition = new Vector3(0,0);
    private MainCharacter _mainChar;
    /// <summary>
    /// Window after a hit slowdown during which further hits do not slow it again.
    /// </summary>
    private float _ignoreHitTimer = 0;

    private int SwimTriggerHash;
    private int BiteTriggerHash;
    private int AttackTriggerHash;

    /// <summary>
    /// Tracks being within the margin behind the character, so each exit from that zone is counted
    /// once.
    /// </summary>
    private bool _enteredDangerZone;

    protected override void onAwake()
    {
        SwimTriggerHash = Animator.StringToHash("SwimTrigger");
        BiteTriggerHash = Animator.StringToHash("BiteTrigger");
        AttackTriggerHash = Animator.StringToHash("AttackTrigger");
    }

    private void OnEnable()
    {
        reset();
        GameLogic.onGameUpdate += updateWaterCrocodile;
    }

    private void OnDisable()
    {
        GameLogic.onGameUpdate -= updateWaterCrocodile;
        
    }

    public void reset()
    {
        _mainChar = Singleton<GameLogic>.Instance.mainChar;

        _velocity.Set(0, 0);
        _visible = false;
        // Starts 5 units left of the camera center, the point where setVelocity stops adding
        // catch-up speed.
        _position.Set(Singleton<BKCamera>.Instance.cameraCenterX - 5, 0);
        transform.position = _position;
        setVelocity(0);
        _desiredVelocity = 0;
        _timeToAttackTheAir = TIME_FOR_BITING;
        _attacking = false;
        _finalAttacking = false;
        _canDistanceAttackAgain = false;
        _onScreenMode = false;
        _boosted = false;
        _enteredDangerZone = false;
    }

    public void setVisible(bool visible)
    {
        _visible = visible;

        if (!_visible)
        {
            // Hiding switches the animator to swimming; becoming visible sets no trigger.
            animator.SetTrigger(SwimTriggerHash);
        }
    }

    public void updateWaterCrocodile()
    {
        float dt = Globals.customDt;

        // Counts every step and is zeroed when an attack starts, so it measures time since the
        // last attack.
        _attackingTimer += dt;
        _ignoreHitTimer -= dt;

        // Desired speed and the final-attack check are updated before any movement this step.
        updateDesiredVelocity(dt);
        checkFinalAttack();

        _timeToAttackTheAir += dt;

        if (_timeToAttackTheAir >= TIME_FOR_BITING && !_attacking)
        {
            _timeToAttackTheAir = 0;
            bites();
        }

        // Negative when the crocodile is behind the character; -1 means one unit behind.
        float distanceToMonkey = _position.x - _mainChar.getPosition().x;
        float velocityDiff = _desiredVelocity - _velocity.x;

        // On a stream, the first step attacks and sets the boost. From 0.16 to 0.66 seconds after
        // that attack, speed is pinned to let the character pull away: 1.2 below its speed when
        // 0.8 to 1.4 units behind, and equal to it when farther back.
        if (_mainChar.isOnStream())
        {
            if (!_boosted)
            {
                attack();
                _boosted = true;
            }
            else if (_attackingTimer >= 0.16f)
            {
                if (_attackingTimer < 0.66f)
                {
                    //cheat to let player escape
                    if (distanceToMonkey > -1.4f && distanceToMonkey < -0.8f)
                    {
                        _velocity.x = _mainChar.horizontalVelocity - 1.2f;
                    }
                    else if (distanceToMonkey < -1.4f)
                    {
                        _velocity.x = _mainChar.horizontalVelocity;
                    }
                }
            }
        }
        else
        {
            _boosted = false;
        }

        // Moves only while less than 2 units ahead of the character, so it stops instead of
        // running far past.
        if (distanceToMonkey < 2f)
        {
            _position += _velocity * dt;
        }

        if (distanceToMonkey >= -CROCODILE_GORILA_MARGIN)
        {
            if (!_enteredDangerZone)
            {
                _enteredDangerZone = true;
            }
        }
        else if (_enteredDangerZone)
        {
            _enteredDangerZone = false;
            GameStats.addValue(Stats.ESCAPED_CROC_DANGER_ZONE, 1);
        }

        // Eases speed toward the desired value at rate 3 per second, or 18 when boosted, and snaps
        // within 0.002. A gap of 1 at 60 fps closes by 0.05 in one unboosted step.
        if (Mathf.Abs(velocityDiff) < 0.002f)
        {
            _velocity.x = _desiredVelocity;
        }
        else
        {
            if (!_boosted)
            {
                _velocity.x += velocityDiff * 3 * dt;
            }
            else
            {
                _velocity.x += velocityDiff * 18 * dt;
            }
        }

        float monkeyHeight = _mainChar.getPosition().y;

        // A height gap over 2.4 triggers one snap attack, rearmed when the gap closes again.
        if (Mathf.Abs(monkeyHeight - _position.y) > 2.4f)
        {
            if (!_attacking && _canDistanceAttackAgain)
            {
                attack();
                GameStats.addValue(Stats.CROCK_UNDERWATER_SNAPS,1);
                _canDistanceAttackAgain = false;
            }
        }
        else
        {
            _canDistanceAttackAgain = true;
        }

        // Height follow rate per 60 fps frame: 0.01 by default, 0.03 for 800 to 1600 m and 0.05
        // from 1601 m. It drops to 0.005 while attacking and rises to 0.25 in the final attack.
        float distanceInMeters = GameStats.getMeters();
        float delta = 0.01f;

        if (distanceInMeters >= 1601)
        {
            delta = 0.05f;
        }
        else if (distanceInMeters >= 800 && distanceInMeters <=1600)
        {
            delta = 0.03f;
        }

        if (_attacking)
        {
            delta = 0.005f;
        }

        if (_finalAttacking)
        {
            delta = 0.25f;
        }

        // Scaling by dt times 60 keeps the rate frame-rate independent; dt of 1/30 turns 0.01 into
        // 0.02.
        delta *= dt * 60;
        _position.y = Mathf.Lerp(_position.y, monkeyHeight, delta);

        if (_attacking)
        {
            // During the final attack, the bite sound and bittenByCrocodile fire on every step
            // from 0.66 seconds until the attack ends at 1 second.
            if (_finalAttacking && _attackingTimer >= ATTACK_ANIM_LENGTH * 0.66f)
            {
                Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.CrocodileBite2);
                _mainChar.bittenByCrocodile();
            }

            if (_attackingTimer >= ATTACK_ANIM_LENGTH)
            {
                _attacking = false;
                _finalAttacking = false;
            }
        }

        // Drawn 0.1 above its tracked height.
        transform.position = new Vector3(_position.x, _position.y + 0.1f);
    }

    /// <summary>
    /// Does nothing while a final attack is running, so the bite stat counts once per final attack.
    /// </summary>
    public void finalAttack()
    {
        if (_finalAttacking)
        {
            return;
        }

        _finalAttacking = true;
        _attacking = true;

        _attackingTimer = 0;
        animator.SetTrigger(AttackTriggerHash);

        GameStats.addValue(Stats.CROCK_BITES, 1);
    }

    public void attack()
    {
        _attacking = true;

        _attackingTimer = 0;
        animator.SetTrigger(AttackTriggerHash);
    }

    public void bites()
    {
        _attacking = true;

        _attackingTimer = 0;
        animator.SetTrigger(BiteTriggerHash);
    }

    /// <summary>
    /// Adds catch-up speed by distance left of the camera center: +2.2 when the character is on a
    /// turtle, +6 beyond 6.4 left, +0.9 between 5 and 6.4 left, none otherwise. When less than the
    /// margin behind the character, it is snapped to 0.58 behind and given the character's speed.
    /// </summary>
    public void setVelocity(float newHorizontalVelocity)
    {
        float cameraX = Singleton<BKCamera>.Instance.cameraCenterX;
        _onScreenMode = false;

        if (_mainChar.isOnTurtle())
        {
            newHorizontalVelocity += 2.2f;
        }
        else if (_position.x < cameraX - 6.4f)
        {
            newHorizontalVelocity += 6f;
        }
        else if (_position.x < cameraX - 5f)
        {
            newHorizontalVelocity += CROCODILE_OFFSCREEN_ACCELERATION;
        }
        else
        {
            _onScreenMode = true;
        }

        if (_position.x + CROCODILE_GORILA_MARGIN > _mainChar.getPosition().x)
        {
            newHorizontalVelocity = _mainChar.horizontalVelocity;
            _position.x = _mainChar.getPosition().x - (CROCODILE_GORILA_MARGIN - 0.02f);
        }

        _desiredVelocity = newHorizontalVelocity;
    }

    /// <summary>
    /// Hit effects always play. The slowdown applies only on screen, outside the final attack and
    /// the ignore window, keeping 50% of speed under 1000 m, 70% under 2000 m and 90% beyond.
    /// </summary>
    public void collideWithWaterEnemy()
    {
        GameStats.addValue(Stats.CROCODILE_COLLISION_WITH_OBSTACLE, 1);
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.SolidHit);
        Singleton<ParticleManager>.Instance.addHitParticle(_headPosition, transform);

        if (_ignoreHitTimer > 0 || _finalAttacking || !_onScreenMode)
        {
            return;
        }

        float distanceInMeters = GameStats.getMeters();
        float factor;

        if (distanceInMeters >= 2000)
        {
            factor = 0.9f;
        }
        else if (distanceInMeters >= 1000)
        {
            factor = 0.7f;
        }
        else
        {
            factor = 0.5f;
        }

        _velocity.x *= factor;
        _ignoreHitTimer = 0.1f;
    }

    /// <summary>
    /// A final attack needs the crocodile less than the margin behind the character, within 0.4
    /// vertically, and the character not on a turtle.
    /// </summary>
    public void checkFinalAttack()
    {
        Vector2 monkeyPosition = _mainChar.getPosition();

        if (_position.x + CROCODILE_GORILA_MARGIN > monkeyPosition.x &&
            _position.y < monkeyPosition.y + 0.4f &&
            _position.y > monkeyPosition.y - 0.4f
            && _mainChar.isOnTurtle() == false)
        {
            finalAttack();
        }
    }

    /// <summary>
    /// Aims 0.048 faster than the character's desired speed, except on a turtle, where setVelocity
    /// adds its own boost.
    /// </summary>
    private void updateDesiredVelocity(float dt)
    {
        if (!_mainChar.isOnTurtle())
        {
            setVelocity(_mainChar.getDesiredVelocity() + CROCODILE_ONSCREEN_ACCELERATION);
        }
        else
        {
            setVelocity(_mainChar.getDesiredVelocity());
        }
    }

    public bool IsFinalAttacking()
    {
        return _finalAttacking;
    }
}
