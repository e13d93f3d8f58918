using UnityEngine;

/// <summary>
/// Base of the pooled world objects. SpawnManager keeps the active ones, with the halfSize and
/// isPersist that PoolManager lists for their id.
/// </summary>
public class BKObject : MonoBehaviour
{
	public BKId bkId;
	[HideInInspector]
	public bool inUse;
	[HideInInspector]
	public float halfSize = 1f;
	[HideInInspector]
	public bool isPersist;

	protected Transform _cachedTransform;

	void Awake()
	{
		_cachedTransform = transform;
		onAwake();
	}

	protected virtual void onAwake()
	{
	}

	public virtual void reset()
	{
	}

	public virtual void onInit()
	{
	}

	public virtual void onStore()
	{
	}

	public void StoreIntoPool()
	{
		onStore();
		Singleton<SpawnManager>.Instance.removeFromList(this);
		PoolManager.Instance.store(gameObject);
	}
}
