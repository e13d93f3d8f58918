/*
 * Base for collectibles that detect the main character by distance. Start and onInit cache the
 * character, and onInit also caches the spawn position. Subclasses call checkUpdate from
 * objectUpdate. That runs checkPick, which calls onPick once and sets _picked, so the pickup stays
 * inert until onInit clears it.
 */
using UnityEngine;

public class Pickup : BKObject
{
	public SpriteRenderer spriteRenderer;

	// Height desde donde se detecta la colision es 0.44 (collisionHeight ser√° descontado)
	public float collisionHeight;
	public float radius = 0.12f;

	protected MainCharacter _mainChar;

	protected Vector2 _position;
	protected bool _picked = false;
    private float distToCheckSqr;
	
	
	void Start()
	{
		_mainChar = Singleton<GameLogic>.Instance.mainChar;
        // Squared once here so checkPick compares squared lengths without a square root. Radius
        // 0.12 gives 0.56 squared, about 0.3136, and later radius changes are not picked up.
        distToCheckSqr = radius + 0.44f;
        distToCheckSqr *= distToCheckSqr;
	}

    public override void reset()
	{
        base.reset();
        if (spriteRenderer != null)
            spriteRenderer.enabled = true;
	}
	
	public override void onInit()
	{
		_mainChar = Singleton<GameLogic>.Instance.mainChar;
		// checkPick tests against this snapshot, not the live transform, so a subclass that moves
		// the object must update _position itself.
		_position = new Vector2(_cachedTransform.position.x, _cachedTransform.position.y);
        
		_picked = false;
	}
	
	public virtual void objectUpdate()
	{
	}
		
	protected bool checkUpdate()
	{
		if(gameObject.activeInHierarchy)
		{
			checkPick();
			return true;
		}
		return false;
	}
	
	protected void checkPick()
	{
		// Skips objects already picked and objects still right of the camera's right edge.
		if(_picked || _position.x > Singleton<BKCamera>.Instance.cameraRight)
			return;

		Vector2 heading = _mainChar.getPosition () - _position;
		heading.y += 0.44f - collisionHeight; // 0.44 es la altura de arriba del mono
        // The test point is the character position raised by 0.44 minus collisionHeight.
        if (heading.sqrMagnitude <= distToCheckSqr)
        {
			_picked = true;
			onPick();
		}
	}
	
	protected virtual void onPick()
	{
	}
    public override void onStore()
    {
        base.onStore();
    }
}
