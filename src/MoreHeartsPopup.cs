/*
 * At Start, fills three price labels with the store's localized price strings and leaves a label
 * as it is when its lookup returns null. It then lays the popup out with or without the free-heart
 * promo, depending on what the ad manager allows. showFreeHeartPromo can also be called later to
 * switch between the two fixed layouts.
 */
using UnityEngine;

public class MoreHeartsPopup : Singleton<MoreHeartsPopup> {

	public UILabel button1Price;
	public UILabel button2Price;
	public UILabel button3Price;

	public GameObject heartsTitle;
	public GameObject noFreeHearts;
	public GameObject mainBg;
	public GameObject bgExtension;
	public GameObject freeHearts;

	// Use this for initialization
    public void Start () 
    {
        var _3 = Unibiller.GetPurchasableItemById("bk3.appids.banana_kong_golden_heart_3");
        if (_3 != null)
        {
            button1Price.text = _3.localizedPriceString;
        }

		var _12 = Unibiller.GetPurchasableItemById("bk3.appids.banana_kong_golden_heart_12");
		if (_12 != null)
		{
			button2Price.text = _12.localizedPriceString;
		}

		var _100 = Unibiller.GetPurchasableItemById("bk3.appids.banana_kong_golden_heart_100");
		if (_100 != null)
		{
			button3Price.text = _100.localizedPriceString;
		}


		if(Singleton<BKAdManager>.Instance.canShowHeartPromo()) {
			showFreeHeartPromo(true);
		} else {
			showFreeHeartPromo(false);
		}
	}

	public void showFreeHeartPromo(bool val) {
		if(val) {
			bgExtension.SetActive(true);
			mainBg.SetActive(true);
			// With the promo, the extension is shown and the background and contents shift left to
			// make room for freeHearts. Without it, everything returns to centre and freeHearts is
			// hidden.
			mainBg.transform.localPosition = new Vector3(-81, 0, 0);

			heartsTitle.transform.localPosition = new Vector3(-5, 152, 0);
			noFreeHearts.transform.localPosition = new Vector3(-95, 0, 0);
			freeHearts.SetActive(true);

		} else {
			bgExtension.SetActive(false);
			mainBg.SetActive(true);
			mainBg.transform.localPosition = new Vector3(0, 0, 0);

			heartsTitle.transform.localPosition = new Vector3(0, 152, 0);
			noFreeHearts.transform.localPosition = new Vector3(0, 0, 0);
			freeHearts.SetActive(false);
		}
	}

}
