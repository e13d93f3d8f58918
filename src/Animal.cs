using UnityEngine;

/// <summary>
/// A ridable animal: touching it puts the character on it (rideState) for rideTime seconds, with
/// the ground held at the area floor; SceneManager switches to the area's animal scenes.
/// </summary>
public class Animal : Pickup
{
	public MainCharacter.PlayerState rideState;
	public Stats grabStat;
	public float rideTime = 8f;
	public Vector2 velocity;

	protected Vector2 _velocity;
	protected bool _pickAnimalSuccess;

	public override void onInit()
	{
		base.onInit();
		_velocity = velocity;
		_pickAnimalSuccess = false;
	}

	public override void objectUpdate()
	{
		if (checkUpdate())
			animalUpdate(Globals.customDt);
	}

	protected virtual void animalUpdate(float dt)
	{
		_position += _velocity * dt;
		_cachedTransform.position = _position;
	}

	protected override void onPick()
	{
		_pickAnimalSuccess = _mainChar.rideAnimal(rideState, rideTime);
		if (!_pickAnimalSuccess)
			return;

		GameStats.addValue(grabStat, 1);
		if (rideState == MainCharacter.PlayerState.Snake)
			Singleton<SceneManager>.Instance.onSnakeGrabbed();
		else
			Singleton<SceneManager>.Instance.onAnimalGrabbed();
		StoreIntoPool();
	}
}
