using UnityEngine;

/// <summary>
/// Shop screen: lists the items of the category GuiController.getNextShopType() names. While shown
/// the items sit under scrollContainer, where ShopManager lays them out; they go back to their
/// own parent, inactive, when the list changes or the screen closes.
/// </summary>
public class GuiShopItem : GuiMenuBase
{
	public GameObject scrollContainer;

	private Item[] _list;
	private Transform _listParent;
	private GuiController.MenuType _returnMenu = GuiController.MenuType.MainMenu;

	protected override void onEnableActions()
	{
		GuiController.MenuType last = GuiController.Instance.getLastMenuType();
		if (last != GuiController.MenuType.ShopItems)
		{
			_returnMenu = last;
		}
		showList();
		playTweens(UITweener.MenuTweenType.Begin);
		AnalyticsManager.instance.RegisterScreen("Shop");
	}

	protected override void onDisableActions()
	{
		hideList();
	}

	private void showList()
	{
		GuiController.ShopType type = GuiController.Instance.getNextShopType();
		ShopManager shop = ShopManager.Instance;
		switch (type)
		{
			case GuiController.ShopType.MoreBananas: _list = shop._noFreeBananaBundles; break;
			case GuiController.ShopType.MoreHearts: _list = shop._noFreeHeartBundles; break;
			case GuiController.ShopType.Parachutes: _list = shop._parachutes; break;
			case GuiController.ShopType.Hats: _list = shop._hats; break;
			case GuiController.ShopType.Utilities: _list = shop._utilities; break;
			case GuiController.ShopType.SuperPowers: _list = shop._superPowers; break;
			default: _list = shop._powerUps; break;
		}
		SetTitle(Localization.Get("ct" + type + "PowerUps"));
		_listParent = _list[0].transform.parent;
		shop.currentList = _list;
		for (int i = 0; i < _list.Length; i++)
		{
			_list[i].transform.parent = scrollContainer.transform;
		}
		// Rows wake with a layout pass of currentList, so all of them are moved in first.
		for (int i = 0; i < _list.Length; i++)
		{
			_list[i].gameObject.SetActive(true);
		}
		shop.updateItemPosition(_list);
	}

	private void hideList()
	{
		for (int i = 0; _list != null && i < _list.Length; i++)
		{
			_list[i].gameObject.SetActive(false);
			_list[i].transform.parent = _listParent;
		}
		_list = null;
	}

	/// <summary>
	/// Goes back to the menu the shop was opened from.
	/// </summary>
	public override void onPressBackButton()
	{
		if (isAnimating())
		{
			return;
		}
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, _returnMenu);
	}
}
