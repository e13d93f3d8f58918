using UnityEngine;

/// <summary>
/// The shop's category menu, opened by the main menu's shop button: each button opens the shop
/// screen on its list. The banana and heart bundles are opened from the info bar.
/// </summary>
public class GuiShop : GuiMenuBase
{
	protected override void onAwake()
	{
		base.onAwake();

		SetTitle(Localization.Get("ctShopShop"));
	}

	protected override void onEnableActions()
	{
		playTweens(UITweener.MenuTweenType.Begin);
	}

	public void onClickPowerUps()
	{
		openList(GuiController.ShopType.Powers);
	}

	public void onClickHats()
	{
		openList(GuiController.ShopType.Hats);
	}

	public void onClickParachutes()
	{
		openList(GuiController.ShopType.Parachutes);
	}

	public void onClickUtilities()
	{
		openList(GuiController.ShopType.Utilities);
	}

	public void onClickSuperPowers()
	{
		openList(GuiController.ShopType.SuperPowers);
	}

	private void openList(GuiController.ShopType type)
	{
		if (isAnimating())
		{
			return;
		}

		Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		GuiController.Instance.setNextShopType(type);
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.ShopItems);
	}

	public override void onPressBackButton()
	{
		if (isAnimating())
		{
			return;
		}

		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.MainMenu);
	}
}
