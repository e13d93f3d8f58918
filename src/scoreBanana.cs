using UnityEngine;

/// <summary>
/// The banana that rises from a pick and vanishes; ObjectManager sets what it was worth.
/// </summary>
public class scoreBanana : BKObject
{
	const float LIFE_TIME = 0.5f;
	const float RISE_SPEED = 2f;

	[HideInInspector]
	public int bananaValue;
	private float _timer;

	public override void onInit()
	{
		_timer = LIFE_TIME;
	}

	void Update()
	{
		float dt = Globals.customDt;
		_cachedTransform.position += new Vector3(0f, RISE_SPEED * dt, 0f);
		_timer -= dt;
		if (_timer <= 0)
			StoreIntoPool();
	}
}
