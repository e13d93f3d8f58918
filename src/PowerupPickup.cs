using UnityEngine;

/// <summary>
/// A power-up slot of a level chunk: each activation is one chance for the magnet, then for the
/// rainbow banana; with neither it stays empty.
/// </summary>
public class PowerupPickup : Pickup
{
	public GameObject magnet;
	public GameObject rainbowBanana;

	private bool _isMagnet;

	public override void onInit()
	{
		base.onInit();
		_isMagnet = Singleton<PowerupManager>.Instance.canShowMagnet();
		bool rainbow = !_isMagnet && Singleton<PowerupManager>.Instance.canShowRainbowBanana();
		magnet.SetActive(_isMagnet);
		rainbowBanana.SetActive(rainbow);
		_picked = !_isMagnet && !rainbow;
	}

	public override void objectUpdate()
	{
		checkUpdate();
	}

	protected override void onPick()
	{
		if (_isMagnet)
		{
			Singleton<PowerupManager>.Instance.activateMagnet();
			GameStats.addValue(Stats.GRABBED_MAGNET, 1);
		}
		else
		{
			_mainChar.eatRainbowBanana();
			GameStats.addValue(Stats.GRABBED_RAINBOW_BANANAS, 1);
			if (Singleton<GameLogic>.Instance.currentAreaType == eArea.UNDERWATER)
				GameStats.addValue(Stats.GRABBED_RAINBOW_BANANAS_UNDERWATER, 1);
		}
		StoreIntoPool();
	}
}
