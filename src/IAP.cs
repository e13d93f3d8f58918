using System;

/// <summary>
/// Shop entry paid with real money: iapKey is the store product id. What it grants is granted
/// only when the store reports that product's purchase complete.
/// </summary>
public class IAP : Item
{
	public string iapKey;

	private Action _onPaid;

	/// <summary>
	/// Starts the store purchase; onPaid runs after the grant, and only for a paid purchase.
	/// </summary>
	public void buy(Action onPaid)
	{
		if (!ShopManager.Instance._canPurchase)
		{
			PopupManager.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "ctNotConnected");
			return;
		}
		_onPaid = onPaid;
		Unibiller.onPurchaseComplete -= purchaseComplete;
		Unibiller.onPurchaseComplete += purchaseComplete;
		Unibiller.initiatePurchase(iapKey);
	}

	private void purchaseComplete(PurchasableItem item)
	{
		if (item.name != iapKey)
		{
			return;
		}
		Unibiller.onPurchaseComplete -= purchaseComplete;
		grant();
		ProfileManager.addData(ProfileData.IAPsTotal, 1);
		ProfileManager.saveData(true);
		if (_onPaid != null)
		{
			_onPaid();
		}
	}

	protected virtual void grant()
	{
	}

	/// <summary>
	/// The row shows the store's price and a buy button that starts the purchase.
	/// </summary>
	public override void updateContent()
	{
		PurchasableItem product = Unibiller.GetPurchasableItemById(iapKey);
		if (product != null)
		{
			barItem.Price.text = product.localizedPriceString;
		}
		barItem.ButtonText.text = Localization.Get("btnBuyPowerUps");
		barItem.Button.onClick.Add(new EventDelegate(() => buy(null)));
		barItem.shouldShowButton(true);
		barItem.Check.gameObject.SetActive(false);
	}
}
