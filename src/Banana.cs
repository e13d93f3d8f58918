using UnityEngine;

/// <summary>
/// A collectable banana (BANANA_SPAWN and the bananas of the level chunks). While the magnet is on
/// it flies to the character.
/// </summary>
public class Banana : Pickup
{
	const float MAGNET_RADIUS = 3f;
	const float MAGNET_SPEED = 10f;

	public override void objectUpdate()
	{
		if (!checkUpdate() || _picked || !Singleton<PowerupManager>.Instance.isMagnetActive())
			return;

		Vector2 heading = _mainChar.getPosition() + new Vector2(0f, 0.44f - collisionHeight) - _position;
		float distance = Mathf.Sqrt(heading.sqrMagnitude);
		if (distance > MAGNET_RADIUS)
			return;
		_position += heading * Mathf.Min(1f, MAGNET_SPEED * Globals.customDt / distance);
		_cachedTransform.position = _position;
	}

	protected override void onPick()
	{
		Singleton<ObjectManager>.Instance.onPickBanana(_cachedTransform.position);
		Singleton<GameLogic>.Instance.addBanana(1);
		if (_mainChar.isTackling())
			GameStats.addValue(Stats.GRABBED_BANANAS_DASH, 1);
		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.PickBanana);
		StoreIntoPool();
	}
}
