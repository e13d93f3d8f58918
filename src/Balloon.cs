/*
 * Floating pickup that bobs on a sine wave around height zero and drifts sideways. It is
 * registered with CanopyManager while active and counts once as avoided after the main character
 * passes it. When picked it scatters bananas, spawns particles, plays a sound and returns to the
 * pool.
 */
using UnityEngine;

public class Balloon : Pickup {
    private const int BANANA_NUMBER = 10;
    
    public float amplitude = 1.0f;
    public int bananas = 30;
    private float _frequency = 1.0f;
    public Vector2 frequencyRange;

    public float horizontalVelocity;
    public GameObject _particles;
    public Vector2 _particleOffset;

    private float _timer;
    private float _startHeight;
    private bool avoided = false;
    public FastSoundsManager.FastSounds soundId;

    public override void reset() {
        base.reset();
        _timer = 0;
        this.avoided = false;
    }

    public override void onInit() {
        base.onInit();
        _position.y = 0f;
        _startHeight = _position.y;
        horizontalVelocity = 0f;
        Singleton<CanopyManager>.Instance.addActiveBalloon(this);

        // _frequency is used as the period of the bob in seconds, and the random starting timer
        // gives each balloon its own phase.
        _frequency = Random.Range(frequencyRange.x, frequencyRange.y);
        _timer = Random.Range(0f, _frequency);
    }

    public override void objectUpdate() {
        if (!checkUpdate()) return;
        
        float dt = Globals.customDt;
        _timer += dt;

        _position.x += horizontalVelocity * dt;
        // Example: with a period of 2 and the timer at 0.5, the sine term is sin(π/2) = 1, so the
        // balloon sits at amplitude above its start height.
        _position.y = _startHeight + Mathf.Sin(Mathf.PI * 2 * _timer / _frequency) * amplitude;

        _cachedTransform.position = _position;

        if (!this.avoided) {
            // The balloon counts as avoided once its x plus 0.8 is behind the character's x, and
            // the flag stops the stat from counting it twice.
            if ((_position.x + 0.8f) < Singleton<GameLogic>.Instance.mainChar.getPosition().x) {
                this.avoided = true;
                GameStats.addValue(Stats.AVOIDED_BALLOONS, 1);
            }
        }
    }

    public override void onStore() {
        base.onStore();
        Singleton<CanopyManager>.Instance.removeActiveBalloon(this);
    }

    protected override void onPick() {
        int value = bananas;

        // Snake level 3 doubles the payout and level 4 triples it; any other level leaves it
        // unchanged.
        switch (Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.Snake)) {
            case 3: value *= 2; break;
            case 4: value *= 3; break;
        }

        for (int i = 0; i < BANANA_NUMBER; i++) {
            float randomX = UnityEngine.Random.Range(-1f,1f);
            float randomY = UnityEngine.Random.Range(-1f,1f);
            // Each banana gets value / BANANA_NUMBER by integer division, so both 30 and 35 give 3
            // per banana.
            Singleton<ObjectManager>.Instance.onPickBanana(_cachedTransform.position + new Vector3(randomX, randomY, 0), value/BANANA_NUMBER, false);
        }

        if (_particles != null) {
            Vector3 position = this.transform.position + new Vector3(_particleOffset.x, _particleOffset.y);
            Singleton<ParticleManager>.Instance.addParticle(_particles, position, null);
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(soundId);
		
        StoreIntoPool();
        Singleton<CanopyManager>.Instance.removeActiveBalloon(this);
        GameStats.addValue(Stats.COLLISION_WITH_BALLOON, 1);
    }
}
