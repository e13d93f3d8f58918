using UnityEngine;


/**
 * Info Bar Part. Shows Banana counter, Hearts counter and control the access to the Shop through the banana and heart buttons.
 */
public class GuiPartInfoBar : GuiMenuPartBase 
{
	/**
	 * Label for current banana count.
	 */
	public UILabel BananaCounter;
	/**
	 * Label for current hearts count.
	 */
	public UILabel HeartCounter;

	public UIButton _heartButton;
	public UIButton _bananaButton;
	// when there's no button.
	public GameObject _heartNoButton;
	public GameObject _bananaNoButton;
	
	private bool _isDirty = false;
	/// <summary>
	/// Offsets added to the shop totals on display; never changed here, so they stay 0.
	/// </summary>
	private int bananas;
	private int hearts;
	
	public void Start()
	{
		updateTexts();
	}
	private void updateTexts()
	{
		BananaCounter.text = (Singleton<ShopManager>.Instance.currentBananas()+bananas).ToString();
		HeartCounter.text = (Singleton<ShopManager>.Instance.currentHearts()+hearts).ToString();
	}
	/**
	 * Sets this info bar as a dirty object, in order to update texts.
	 */
	public void setDirty()
	{
		// Deferring the refresh to the next update merges several changes in one frame into one
		// text update.
		_isDirty = true;
	}
	
	protected override void onUpdate()
	{
		base.onUpdate();
		
		if (_isDirty)
		{
			updateTexts();
			_isDirty = false;
		}
	}
	
	/**
	 * Retrieve the banana counter's position.
	 * \ret The banana counter position, in worldspace.
	 */
	public Vector3 getBananaPosition()
	{
		return BananaCounter.transform.position;
	}
	
	/**
	 * Retrieve the heart counter's position.
	 * \ret The heart counter position, in worldspace.
	 */
	public Vector3 getHeartPosition()
	{
		return HeartCounter.transform.position;
	}

	/**
	 * CLick on banana button
	 */
	public void onClickMoreBananas()
	{
		// Uses the global menu animation state rather than this part's own, since the bar sits
		// over other menus.
		if(Singleton<GuiController>.Instance.isMenuAnimating()){
			return;
		}
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		// Opens the shop only when store data is loaded; otherwise tells the player there is no
		// connection.
		if(Singleton<GuiController>.Instance.isIapShopLoaded()){
			Singleton<GuiController>.Instance.setNextShopType(GuiController.ShopType.MoreBananas);
			Singleton<GuiController>.Instance.goToNextMenu( GuiController.MenuType.ShopItems );
		}else{
			Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP,"ctNotConnected",null,null,null,false);
		}
	}
	/**
	 * CLick on heart button
	 */
	public void onClickMoreHearts()
	{
		if(Singleton<GuiController>.Instance.isMenuAnimating()){
			return;
		}
		//effect sound
		Singleton<FastSoundsManager>.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );

		if(Singleton<GuiController>.Instance.isIapShopLoaded()){
			Singleton<GuiController>.Instance.setNextShopType(GuiController.ShopType.MoreHearts);
			Singleton<GuiController>.Instance.goToNextMenu( GuiController.MenuType.ShopItems );
		}else{
			Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.CONTINUE_POPUP,"ctNotConnected",null,null,null,false);
		}
	}

	/**
	 * Show Buttons or not
	 */
	public void showButtons(bool value)
	{
		// The clickable and plain versions of each counter are always shown opposite to each
		// other.
		_heartButton.gameObject.SetActive(value);
		_bananaButton.gameObject.SetActive(value);

		_heartNoButton.gameObject.SetActive(!value);
		_bananaNoButton.gameObject.SetActive(!value);
		
	}

}
