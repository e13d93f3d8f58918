/*
 * Obstacle whose per-frame behaviour is a small state machine built by swapping handlers on a
 * private event. checkDistance waits until the character is less than 5 units behind the crab.
 * Then updateJump raises the crab under constant gravity, updateStay holds it until the character
 * reaches it, and updateFall drops it back to the height recorded by onInit. checkIfAvoided runs
 * the whole time and records once whether the character passed over or under. OnEnable subscribes
 * the first two handlers and OnDisable clears every subscription.
 */
using UnityEngine;

public class CrabJump : Obstacle {

    private const float VERTICAL_SPEED = 5.64f;
    private const float _horizontalSpeed = 0f;
    /// <summary>
    /// This acts as gravity: vertical speed drops by 12 units per second, every second.
    /// </summary>
    private const float _deltaVertical = -12f;
    private const float CRAB_JUMP_HIGH = 1.3f;

    public SpriteAnimator sandSpriteAnimator;
    public GameObject crabStatic;
    public GameObject crabJump;
    public AudioClip _CrabSound;

    private bool avoided = false;
    private float _verticalSpeed;
    private float _originalY;
    private Vector3 _originalSandPos;

    public override void reset() {
        base.reset();
        if (liveSprite != null) {
            liveSprite.SetActive(true);
        }
        crabStatic.SetActive(true);
        crabJump.SetActive(false);
        this.GetComponent<Collider2D>().enabled = true;
        // The speed has to be restored here because the jump ends by setting it to zero.
        _verticalSpeed = VERTICAL_SPEED;
        avoided = false;
        crabStatic.transform.localPosition = Vector3.zero;
    }
    
    public override void onInit() {
        _originalY = _cachedTransform.position.y;        
    }
    private delegate void simpleDelegate();

    private event simpleDelegate onCrabUpdate;

    void OnEnable() {
        this.onCrabUpdate += this.checkDistance;
        this.onCrabUpdate += this.checkIfAvoided;
    }

    void OnDisable() {
        this.onCrabUpdate = null;
    }

    void Update() {
        if (this.onCrabUpdate != null) {
            this.onCrabUpdate();
        }
    }

    void checkIfAvoided() {
        Vector3 mainCharPos = Singleton<GameLogic>.Instance.mainCharTransform.position;
        if (!avoided) {
            if (_cachedTransform.position.x + 0.1f < mainCharPos.x) {
                if (this.GetComponent<Collider2D>().enabled) {
                    // Over or under is decided at 0.5 above the crab's y. With the collider
                    // disabled no stat is added, but the crab is still marked avoided.
                    if (_cachedTransform.position.y + 0.5f <= mainCharPos.y) {
                        GameStats.addValue(Stats.AVOIDED_OVER_JUMP_CRAB, 1);
                    }
                    else if (_cachedTransform.position.y + 0.5f > mainCharPos.y) {
                        GameStats.addValue(Stats.AVOIDED_BELLOW_JUMP_CRAB, 1);
                    }
                }
                avoided = true;
            }
        }
    }
    
    void checkDistance() {
        Vector3 mainCharPos = Singleton<GameLogic>.Instance.mainCharTransform.position;
        if ((this._cachedTransform.position.x - mainCharPos.x) < 5.0f) {
            crabJump.SetActive(true);
            Singleton<SoundManager>.Instance.playSound(_CrabSound, false);
            this.sandSpriteAnimator.Play(0, false, 0);
            // The sand position is captured when the jump triggers and written back on every jump
            // and fall frame, so crabStatic stays in place while this transform moves.
            this._originalSandPos = _cachedTransform.position;
            this.onCrabUpdate -= this.checkDistance;
            this.onCrabUpdate += this.updateJump;
        }
    }

    void updateJump() {
        updatePos();
        crabStatic.transform.position = this._originalSandPos;
        
        // Starting at 5.64 with gravity 12, the apex is 5.64² / 24 ≈ 1.33 above the start after
        // about 0.47 s, so the 1.3 limit normally ends the rise just before the apex.
        if (this._cachedTransform.position.y - _originalY > CRAB_JUMP_HIGH ||
            this._verticalSpeed <= 0.0f)  {
            this._verticalSpeed = 0.0f;
            this.onCrabUpdate -= this.updateJump;
            this.onCrabUpdate += this.updateStay;
        }
    }

    void updateStay() {
        Vector3 mainCharPos = Singleton<GameLogic>.Instance.mainCharTransform.position;
        if ((this._cachedTransform.position.x - mainCharPos.x) < 0.1f) {
            this.onCrabUpdate -= this.updateStay;
            this.onCrabUpdate += this.updateFall;
        }
    }

    void updateFall() {
        updatePos();
        crabStatic.transform.position = this._originalSandPos;
        
        if (this._cachedTransform.position.y <= _originalY) {
            this.onCrabUpdate -= this.updateFall;
        }
    }

    void updatePos() {
        // Speed is updated before it moves the position. Horizontal speed is zero, so x never
        // changes here.
        this._verticalSpeed = this._verticalSpeed + (CrabJump._deltaVertical * Globals.customDt);
        Vector3 position = this._cachedTransform.position;
        position.y = position.y + (this._verticalSpeed * Globals.customDt);
        position.x = position.x + (CrabJump._horizontalSpeed * Globals.customDt);
        this._cachedTransform.position = position;
    }
}
