/*
 * Drives one expandable shop row: it fills in an item's texts and its action button, opens or
 * collapses the row, and scrolls the shop list so an opened row stays on screen. Refreshes are
 * deferred: Dirt() sets a flag, and Update runs setContentForItem once the row has an item.
 * setContentForItem clears the button's click handlers, refreshes the texts and measures the row's
 * open and closed heights. One of the setButtonTo* methods can then attach a new handler. The
 * static activeItem is shared by every row, so opening a row first collapses the one that was open
 * before.
 */
using UnityEngine;

public class BarItem : MonoBehaviour {
	
	public GameObject LevelBar;
	public UI2DSprite Banana; /// within icon
	public GameObject Icon;
	public UI2DSprite BackGround;
	public UI2DSprite BackGroundOpenA;
	public UI2DSprite BackGroundOpenB;
	public UI2DSprite LevelBarGreen1;
	public UI2DSprite LevelBarGreen2;
	public UI2DSprite LevelBarGreen3;
	public UI2DSprite LevelBarGreen4;
	public UI2DSprite Arrow;
	public UI2DSprite Check;
	public UI2DSprite RedLine;
	public UILabel Title;
	public UILabel Description;
	public UILabel Price;
	public UILabel DiscountPrice;
	public UILabel AmmountText;
	public UIButton Button;
	public UILabel ButtonText;
	/// <summary>
	/// Holds the last value passed to open(); isOpen reports it.
	/// </summary>
	bool _open = false;

	/// <summary>
	/// Set by Dirt and cleared by Update after the refresh has run.
	/// </summary>
	bool _dirty = false;

	/// <summary>
	/// Update refreshes the row only while this is non-null.
	/// </summary>
	public Item item = null;
	public GameObject lockScreen;
	public TweenRotation _rotationTween;

	/// <summary>
	/// Distances below the row centre where open() places BackGroundOpenB. setOpenClosePositions
	/// recomputes them on every content refresh.
	/// </summary>
	[HideInInspector]
	public float closedBarPosition = 0;
	[HideInInspector]
	public float openBarPosition = 0;

	/// <summary>
	/// Decides whether open(true) reveals the button. The setButtonTo* methods set it, and a
	/// successful purchase clears it so the button stays hidden afterwards.
	/// </summary>
	bool _showingButtonTemp = false;

	public void OnEnable(){
		getItem();
	}

	/// <summary>
	/// Every row starts collapsed. This call takes the reposition path of open(), so
	/// ShopManager.Instance must already exist when the row wakes.
	/// </summary>
	public void Awake(){
		open(false);
	}

	public Item getItem(){
		return item;
	}

	/***
	 * Calculate the closed postion of the Bar
	 * (I always have a feeling I'm code proving something >_>)
	 *
	 *  -----------------------------
	 * | |                           | ^
	 * | |                           | | closedBarPosition
	 * | |  -<------------------->-  | V
	 * |  ---------------------------   |
	 * |       |                     |  |
	 * | <-75%->                     | -  height
	 * |                             |
	 *  -----------------------------
	 */
	private void setOpenClosePositions () {
		// Example: a background 120 tall and a BackGroundOpenB 20 tall give 60 - 10 = 50, so a
		// closed row puts BackGroundOpenB at y = -51.
		closedBarPosition = (this.BackGround.localSize.y /2) - (BackGroundOpenB.localSize.y /2);
		

		/***
		 * Description calculation
		 */
		if(Button.gameObject.activeInHierarchy){
			// The open depth is whichever reaches further down: the button's collider half-height
			// (less half of BackGroundOpenB) plus its distance from the centre, or the
			// description's height plus its distance. Example: collider 40 gives 20 - 10 = 10,
			// plus a button at y -90, for 100. A description 60 tall at y -30 gives 90, so the
			// result is 100.
			float buttonBottom = Mathf.Abs(Button.gameObject.GetComponent<BoxCollider2D>().size.y) / 2 - (BackGroundOpenB.localSize.y /2);
			float buttonY = Mathf.Abs(Button.gameObject.transform.localPosition.y);
			float descriptionBottom = Mathf.Abs(Description.localSize.y);
			float descriptionY = Mathf.Abs(Description.gameObject.transform.localPosition.y);
			float otherMax = buttonBottom + buttonY;
			float descriptionMax = descriptionBottom + descriptionY;
			openBarPosition= Mathf.Max(otherMax, descriptionMax);
		} else {
			// The button is measured only while it is active in the hierarchy. On a collapsed row,
			// open(false) has hidden it, so only the description counts.
			float descriptionBottom = Mathf.Abs(Description.localSize.y);
			float descriptionY = Mathf.Abs(Description.gameObject.transform.localPosition.y);
			float descriptionMax = descriptionBottom + descriptionY;
			openBarPosition = descriptionMax;
		}
	}

	/**
	 * When a bar wants to open up it pushes the previously opened bar back.
	**/
	[HideInInspector]
	static public BarItem activeItem =null;
	/// <summary>
	/// Opening moves BackGroundOpenB to the open depth, shows the extra parts and plays the arrow
	/// tween forward. Closing hides them and plays the tween in reverse. A close with
	/// shouldReposition true leaves activeItem on this row, so the next open collapses it again,
	/// which only hides it once more.
	/// </summary>
	public void open(bool value, bool shouldReposition = true){
		if(value){ 

			// Close the last active one
			if(activeItem != null){
				// Passing false skips scrolling and the neighbour refresh for the row being
				// collapsed, and it clears activeItem before this row claims it below.
				activeItem.open(false, false);
			}

			Vector3 changePos = BackGroundOpenB.transform.localPosition;
			BackGroundOpenB.transform.localPosition = new Vector3(changePos.x, -openBarPosition - 1f, changePos.z);
			BackGroundOpenA.gameObject.SetActive(true);
			BackGroundOpenB.gameObject.SetActive(true);
			Description.gameObject.SetActive(true);

			if(_showingButtonTemp){
				this.Button.gameObject.SetActive(true);
				this.ButtonText.gameObject.SetActive(true);
			}

			activeItem = this;

			_rotationTween.PlayForward();
		} else {
			Vector3 changePos = BackGroundOpenB.transform.localPosition;
			BackGroundOpenB.transform.localPosition = new Vector3(changePos.x, -closedBarPosition  - 1f, changePos.z);
			BackGroundOpenA.gameObject.SetActive(false);
			BackGroundOpenB.gameObject.SetActive(false);
			Description.gameObject.SetActive(false);
			// A collapse hides the button whatever _showingButtonTemp says.
			Button.gameObject.SetActive(false);
			ButtonText.gameObject.SetActive(false);

			if(!shouldReposition) {
				activeItem = null;
			}

			_rotationTween.PlayReverse();
		}
		_open = value;

		// All positions are taken in the scroller's space. Example: a view 800 tall with
		// scrollContentStartY 0 shows y from 400 down to -400. A row bottom at -450 then scrolls
		// by +50, lifting the row by 50.
		Vector3 pos = ShopManager.Instance.scroller.transform.localPosition;
		if(_open && shouldReposition){
			var screenSize = ShopManager.Instance.scroller.panel.GetViewSize().y;
			
			var screenTop = screenSize/2 + Constants.scrollContentStartY;
			var screenBottom = -screenSize/2 + Constants.scrollContentStartY;
			
			float topOfContent = this.BackGround.localSize.y / 2 + pos.y + this.gameObject.transform.localPosition.y;
			float bottomOfContent = pos.y + this.gameObject.transform.localPosition.y + (this.BackGroundOpenB.transform.localPosition.y - this.BackGroundOpenB.localSize.y / 2);
			
			// The last row in currentList is always aligned to the bottom of the view, even when
			// it already fits.
			var shopItem = ShopManager.Instance.currentList[ShopManager.Instance.currentList.Length - 1];
			// if the end of the content is off the screen
			if(bottomOfContent < screenBottom || this.getItem() == shopItem){
				// When both edges are off screen, aligning the bottom wins over aligning the top.
				ShopManager.Instance.setScrollPosition(pos.y + (screenBottom - bottomOfContent));
			}
			// if the top of content is off the screen
			else if(topOfContent > screenTop){
				ShopManager.Instance.setScrollPosition(pos.y + (screenTop - topOfContent));
			}
			// Stops the scroller's spring so it does not pull the view away from the position just
			// set.
			ShopManager.Instance.scroller.DisableSpring();
		}

		// After a collapse, the next one or two rows are switched off and on again, which reruns
		// their enable logic. Example: collapsing row 3 of 5 refreshes rows 4 and 5, while
		// collapsing the last row refreshes none.
		if(!_open && shouldReposition) {
			Item[] items = ShopManager.Instance.currentList;
			for(int i = 0; i < items.Length; i++) {
				if(items[i] == this.getItem()) {
					if(i <= items.Length - 2) {
						items[i + 1].gameObject.SetActive(false);
						items[i + 1].gameObject.SetActive(true);
						if(i <= items.Length - 3) {
							items[i + 2].gameObject.SetActive(false);
							items[i + 2].gameObject.SetActive(true);
						}
					}
					break;
				}
			}
		}

		// Runs after every open or close, so opening while another row is open calls it twice,
		// once from the nested close.
		ShopManager.Instance.updateItemPosition(null);
	}

	public bool isOpen(){
		return _open;
	}

	// I decided this because ugh!
	public void shouldShowButton (bool value) {
		_showingButtonTemp = value;
	}

	/**
	 * Helper methods to move popups for the button.
	 */
	public void setButtonToBuy(string popupText, Item obj) {
		// On a collapsed row the button stays hidden until open(true). On an open row its current
		// visibility is left as it is.
		_showingButtonTemp = true;

		if(!isOpen()) {
			this.Button.gameObject.SetActive(false);
			this.ButtonText.gameObject.SetActive(false);
		}

		ButtonText.text = Localization.Get("btnBuyPowerUps");
		// Handlers are added to onClick, not swapped in; setContentForItem clears them before each
		// refresh.
		if(obj.canBuy()) {
			Button.onClick.Add(new EventDelegate(() => {
					PopupManager.Instance.showPopup(
						PopupManager.PopupType.YES_NO_POPUP, 
						popupText, 
						() => {
							if(BuyEvent(obj)) {
								GuiController.Instance.setDirtyInfoBar(); // for the banana
								_showingButtonTemp = false;
								ShopManager.Instance.setShopItemsDirty();
							}
						}
					);
			}));
		} else {
			Button.onClick.Add(new EventDelegate(() => {
				
				PopupManager.Instance.showPopup(
					PopupManager.PopupType.YES_NO_POPUP, 
					"ctNobananasPowerUps", 
					() => {
						GuiController.Instance.setNextShopType(GuiController.ShopType.MoreBananas);
						GuiController.Instance.goToNextMenu(GuiController.MenuType.ShopItems);

						// The shortfall uses this row's item field. Example: a price of 500 with
						// 320 bananas in hand logs 180.
						int numberOfBananas = (int)item.price - ShopManager.Instance.currentBananas();

						// Maybe we want to know which banana they're trying to buy
						FlurryUtil.Instance.logEvent(FlurryUtil.Event.id309_Buy_Hat_With_Bananas);
						AnalyticsManager.instance.RegisterEvent("Engagement", "Not Enough Bananas", "Number of Bananas Needed", numberOfBananas);
					}
				);
			}));
		}
		
		Check.gameObject.SetActive(false);
	}

	public void setButtonToEquip(Equipable obj) {
		_showingButtonTemp = true;

		if(!isOpen()) {
			this.Button.gameObject.SetActive(false);
			this.ButtonText.gameObject.SetActive(false);
		}
		
		ButtonText.text = Localization.Get("btnEquip");
		Button.onClick.Add(new EventDelegate(() => {
			EquipEvent(obj);
		}));
		Check.gameObject.SetActive(false);
	}

	public void setButtonToUnequip(Equipable obj) {
		_showingButtonTemp = true;

		if(!isOpen()) {
			this.Button.gameObject.SetActive(false);
			this.ButtonText.gameObject.SetActive(false);
		}
		
		ButtonText.text = Localization.Get("btnUnequip");
		Button.onClick.Add(new EventDelegate(() => {
			UnequipEvent(obj);
		}));
		// The check mark shows only for an equipped item; the buy and equip states hide it.
		Check.gameObject.SetActive(true);
	}

	/**
	 * Show the Content of the bars with given titles.
	 */
	public void setContentForItem(){
		// This must run before updateContent so that the button ends up with only the handler
		// attached during this refresh.
		Button.onClick.Clear();
		Title.text = Localization.Get(getItem().title);
		Description.text = Localization.Get(getItem().description);
		Price.text = getItem().getBasePrice().ToString();
		DiscountPrice.text = getItem().getDiscountPrice().ToString();
		
		// Hack to update check/banana icon
			Icon.gameObject.SetActive(false);
			Icon.gameObject.SetActive(true);
		// Update Button content
		getItem().updateContent();

		//reset open and close locations
		setOpenClosePositions();
	}
	
	/// <summary>
	/// An item that is already bought returns false without a purchase. The profile is saved only
	/// when buy() succeeds, and the purchase popup reads that result.
	/// </summary>
	bool BuyEvent(Buyable item) {
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		if(!item.isBought()) {
			bool success = item.buy();
			if (success) ProfileManager.saveData(true);
			return success;
		}
		return false;
	}

	bool EquipEvent(Equipable item) {
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		if(!item.isEquipped()) {
			bool success = item.equip();
			if (success) ProfileManager.saveData(true);
			return success;
		}
		return false;
	}

	/// <summary>
	/// Mirrors EquipEvent, but acts only on an item that is currently equipped.
	/// </summary>
	bool UnequipEvent(Equipable item) {
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		if(item.isEquipped()) {
			bool success = item.unequip();
			if (success) ProfileManager.saveData(true);
			return success;
		}
		return false;
	}

	/// <summary>
	/// Several calls within one frame cost a single refresh.
	/// </summary>
	public void Dirt(){
		_dirty = true;
	}
	
	public void Update(){ 
		// While item is null the flag stays set, so the refresh happens on the first frame an item
		// is assigned.
		if(_dirty && this.getItem() != null){ // BARITEM picks up its own Item becuase the shop sets up the item
			setContentForItem();
			_dirty = false;
		}
	}
}
