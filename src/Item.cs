/*
 * Base for a shop entry priced in bananas whose ownership lives in a profile slot. OnEnable styles
 * the item's BarItem row for a running mega sale, leaving IAP subclasses out, then asks the row to
 * fill its content. Pricing, buying and the bought or equipped checks all read or write the slot
 * named by profileIndex, using ItemStatus values. Subclasses override the virtual hooks and call
 * wear and showOwned to change that state and the row.
 */
using UnityEngine;

public class Item : MonoBehaviour, Buyable
{
	public BarItem barItem;
	public ProfileData profileIndex;
	public string iconSpriteName;
	public string title;
	public string description;
	public float price;
	private bool _canOpen = true;
	/// <summary>
	/// Stored in the profile as numbers: 0 available, 1 bought, 2 equipped.
	/// </summary>
	public enum ItemStatus {AVAILABLE, BOUGHT, EQUIPPED}

	public virtual void updateContent() {
		
	}

	public virtual void OnEnable() {
		// IsSubclassOf tests the runtime type, so items derived from IAP keep the plain,
		// undiscounted look.
		if(Singleton<ShopManager>.Instance.megaSaleActive() && !base.GetType().IsSubclassOf(typeof(IAP))){
			Singleton<ShopManager>.Instance.Discount.SetActive(true);
			getBarItem().DiscountPrice.gameObject.SetActive(true);
			getBarItem().Price.color = new Color(255, 255, 255, 0.5f);
            // The strike line over the old price only shows while the item is still unowned.
            getBarItem().RedLine.gameObject.SetActive(!isBought());
		}else{
			Singleton<ShopManager>.Instance.Discount.SetActive(false);
			getBarItem().DiscountPrice.gameObject.SetActive(false);
			getBarItem().Price.color = new Color(255, 255, 255, 255);
            getBarItem().RedLine.gameObject.SetActive(false);
		}
		getBarItem().setContentForItem();
	}

	public virtual float getDiscountPrice() {
		// Float division halves the price during a mega sale: a base price of 150 gives 75, and 75
		// gives 37.5.
		return getBasePrice() / (Singleton<ShopManager>.Instance.megaSaleActive() ? 2 : 1);
	}

	public virtual float getBasePrice() {
		return price;
	}

	public virtual bool buy() {
		// The cast truncates, so a discounted 37.5 costs 37 bananas; the profile slot gets 1,
		// which is BOUGHT, only when the subtraction succeeds.
		if(Singleton<ShopManager>.Instance.substractBananas((int) getDiscountPrice())){
			ProfileManager.setData(profileIndex, 1, true);
			return true;
		}
		return false;
	}

	public virtual bool canBuy() {
		int currentBananas = Singleton<ShopManager>.Instance.currentBananas();
		// Compares the unrounded price with the banana count, so a price of 37.5 needs at least 38
		// bananas here.
		return getDiscountPrice() <= (float) currentBananas;
	}

	protected void setCanOpen(bool canOpen) {
		this._canOpen = canOpen;
	}

	public bool canOpen() {
		return _canOpen;
	}
	public virtual bool isBought() {
		int data = ProfileManager.getData(profileIndex);
		return data == (int) ItemStatus.BOUGHT || data == (int) ItemStatus.EQUIPPED;
	}
	public BarItem getBarItem(){
		return barItem;
	}

	public bool isEquipped() {
		return ProfileManager.getData(profileIndex) == (int) ItemStatus.EQUIPPED;
	}

	/// <summary>
	/// Puts this item of its list on (the one worn before goes back to BOUGHT) or takes it off,
	/// and redraws the shop's rows while a list is shown.
	/// </summary>
	protected void wear(Item[] list, bool on) {
		// Every other equipped entry of list drops back to BOUGHT, whether on is true or false, so
		// the list keeps at most one equipped item.
		foreach (Item item in list) {
			if (item != this && item.isEquipped()) {
				ProfileManager.setData(item.profileIndex, (int) ItemStatus.BOUGHT);
			}
		}
		ProfileManager.setData(profileIndex, (int) (on ? ItemStatus.EQUIPPED : ItemStatus.BOUGHT));
		// Rows are marked for redraw only while the shop has a list open.
		if (Singleton<ShopManager>.Instance.currentList != null) {
			Singleton<ShopManager>.Instance.setShopItemsDirty();
		}
	}

	/// <summary>
	/// The row of an item owned to the top: a check in place of the button.
	/// </summary>
	protected void showOwned() {
		barItem.shouldShowButton(false);
		barItem.Button.gameObject.SetActive(false);
		barItem.ButtonText.gameObject.SetActive(false);
		barItem.Check.gameObject.SetActive(true);
	}
}
