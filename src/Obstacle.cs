using UnityEngine;

/// <summary>
/// Something the character crashes into: a box of width x height standing on the object's
/// position. A tackle, a cheetah boost, a ridden animal or a lucky charm smashes it instead.
/// </summary>
public class Obstacle : BKObject
{
	public GameObject liveSprite;
	public float width = 0.5f;
	public float height = 0.5f;
	public Stats hitStat = Stats.NONE;
	public BKType explosionType;

	private Collider2D _collider;
	private bool _hit;

	protected override void onAwake()
	{
		_collider = GetComponent<Collider2D>();
	}

	public override void reset()
	{
		_hit = false;
		if (liveSprite != null)
			liveSprite.SetActive(true);
		if (_collider != null)
			_collider.enabled = true;
	}

	public void checkHit()
	{
		if (_hit || (_collider != null && !_collider.enabled))
			return;

		MainCharacter mainChar = Singleton<GameLogic>.Instance.mainChar;
		Vector2 charPos = mainChar.getPosition();
		Vector3 pos = _cachedTransform.position;
		if (Mathf.Abs(charPos.x - pos.x) < width * 0.5f + MainCharacter.HALF_WIDTH && charPos.y < pos.y + height && charPos.y + MainCharacter.HEIGHT > pos.y)
		{
			_hit = true;
			mainChar.hitObstacle(this);
		}
	}

	public void smash()
	{
		if (liveSprite != null)
			liveSprite.SetActive(false);
		if (_collider != null)
			_collider.enabled = false;
		GameStats.addValue(Stats.DESTROYED_OBSTACLES, 1);
		Singleton<ParticleManager>.Instance.Explosion(_cachedTransform.position, explosionType);
	}
}
