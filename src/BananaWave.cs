using UnityEngine;

/// <summary>
/// The banana wave chasing the runner, kept as its distance behind him. It runs at his desired
/// speed plus CATCH_UP, so it closes in whenever he is slower (starting, stumbling, stopped) and
/// only a faster run (dash, boost) wins ground back. Reaching him kills him.
/// </summary>
public class BananaWave : Singleton<BananaWave>
{
	const float START_DISTANCE = 5f;
	const float MAX_DISTANCE = 6f;
	const float DANGER_DISTANCE = 1.5f;
	const float CATCH_UP = 0.05f;
	const float TEMPORAL_TIME = 2f;

	private bool _active;
	private bool _tutorial;
	private bool _inDanger;
	private float _distance = START_DISTANCE;
	private float _temporalVelocity;
	private float _temporalTimer;

	void OnEnable()
	{
		GameLogic.onGameUpdate += updateWave;
		GameLogic.onGameReset += resetWave;
	}

	void OnDisable()
	{
		GameLogic.onGameUpdate -= updateWave;
		GameLogic.onGameReset -= resetWave;
	}

	public void startWave()
	{
		_active = true;
		Singleton<SoundManager>.Instance.ToggleBananaWaveMovingSound(true);
	}

	public void stopWave()
	{
		_active = false;
		Singleton<SoundManager>.Instance.ToggleBananaWaveMovingSound(false);
	}

	/// <summary>
	/// In the tutorial the wave never gets closer than DANGER_DISTANCE.
	/// </summary>
	public void setTutorial(bool tutorial)
	{
		_tutorial = tutorial;
	}

	public void resetWave(bool fullreset)
	{
		_distance = START_DISTANCE;
		_temporalTimer = 0f;
		_inDanger = false;
		placeWave();
	}

	public void temporalVelocityAcceleration(float velocity)
	{
		_temporalVelocity = velocity;
		_temporalTimer = TEMPORAL_TIME;
	}

	private void updateWave()
	{
		if (!_active)
			return;

		float dt = Globals.customDt;
		MainCharacter mainChar = Singleton<GameLogic>.Instance.mainChar;
		float velocity = mainChar.getDesiredVelocity() + CATCH_UP;
		if (_temporalTimer > 0)
		{
			_temporalTimer -= dt;
			velocity += _temporalVelocity;
		}
		_distance = Mathf.Min(_distance + (mainChar.horizontalVelocity - velocity) * dt, MAX_DISTANCE);
		if (_tutorial)
			_distance = Mathf.Max(_distance, DANGER_DISTANCE);

		if (_distance < DANGER_DISTANCE)
		{
			_inDanger = true;
		}
		else if (_inDanger)
		{
			_inDanger = false;
			GameStats.addValue(Stats.ESCAPED_BANANA_DANGER_ZONE, 1);
		}

		placeWave();
		if (_distance <= 0)
		{
			stopWave();
			mainChar.caughtByWave();
		}
	}

	private void placeWave()
	{
		transform.position = new Vector3(Singleton<GameLogic>.Instance.mainChar.getPosition().x - _distance, Singleton<GameLogic>.Instance.currentYoffset, 0f);
	}
}
