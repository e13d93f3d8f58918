using UnityEngine;

/// <summary>
/// Revive offer after a death: golden hearts buy another go at the price PowerupManager sets, and
/// too few hearts open the more-hearts screen. Declining, or letting the countdown run out, goes
/// on to the missions screen.
/// </summary>
public class GuiRevive : GuiMenuBase
{
	private const float REVIVE_TIME = 5.0f;

	public UILabel heartsNeeded;
	public UILabel countdown;

	private float _timeLeft;

	protected override void onEnableActions()
	{
		_timeLeft = REVIVE_TIME;
		heartsNeeded.text = PowerupManager.Instance.getGolderHeartsNeeded().ToString();
		countdown.text = Mathf.CeilToInt(REVIVE_TIME).ToString();
		playTweens(UITweener.MenuTweenType.Begin);
		AnalyticsManager.instance.RegisterScreen("Revive");
	}

	/// <summary>
	/// The countdown follows the game's clock, so it stops while the game is paused.
	/// </summary>
	protected override void onUpdate()
	{
		base.onUpdate();
		if (_timeLeft <= 0.0f)
		{
			return;
		}
		_timeLeft -= Globals.customDt;
		countdown.text = Mathf.CeilToInt(Mathf.Max(_timeLeft, 0.0f)).ToString();
		if (_timeLeft <= 0.0f)
		{
			decline();
		}
	}

	public void onClickRevive()
	{
		if (isAnimating())
		{
			return;
		}
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		rebirth();
	}

	/// <summary>
	/// Revives when the hearts cover the price, otherwise offers more hearts.
	/// </summary>
	public void rebirth()
	{
		_timeLeft = 0.0f;
		if (ShopManager.Instance.currentHearts() < PowerupManager.Instance.getGolderHeartsNeeded())
		{
			playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.NoGoldenHearts);
			return;
		}
		FlurryUtil.Instance.logEvent(FlurryUtil.Event.id431_Revive_GoldenHeart);
		AnalyticsManager.instance.RegisterEvent("Ingame", "Press Revive Button", "431_Revive_GoldenHeart");
		playTweens(UITweener.MenuTweenType.End, startRebirth, GuiController.MenuType.None);
	}

	private void startRebirth()
	{
		GuiController.Instance.closeCurrentMenu();
		GuiController.Instance.StartRebirth();
	}

	public override void onPressBackButton()
	{
		if (isAnimating())
		{
			return;
		}
		decline();
	}

	private void decline()
	{
		_timeLeft = 0.0f;
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.Missions);
	}
}
