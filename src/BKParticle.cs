using UnityEngine;

/// <summary>
/// A pooled particle effect; it goes back to ParticlePoolManager after lifeTime seconds (0 keeps it
/// until the pool takes it back).
/// </summary>
public class BKParticle : MonoBehaviour
{
	public BKParticleId bkParticleId;
	public float lifeTime = 1f;

	private float _timer;

	void OnEnable()
	{
		_timer = lifeTime;
	}

	void Update()
	{
		if (lifeTime <= 0)
			return;
		_timer -= Time.deltaTime;
		if (_timer <= 0)
			ParticlePoolManager.Instance.store(gameObject);
	}
}
