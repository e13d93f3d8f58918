using UnityEngine;

namespace Host
{
	public partial class Scene
	{
		/// <summary>
		/// The shop screen's scroll view: ShopManager.scroller, a clipped panel, holds the screen's
		/// scrollContainer, the collider behind the rows whose touch handler opens the row touched.
		/// </summary>
		partial void BuildShopGui(Transform gui)
		{
			GuiShopItem shop = gui.Find("ShopItems").GetComponent<GuiShopItem>();
			UIScrollView scroller = Get<ShopManager>().scroller;
			scroller.gameObject.AddComponent<UIPanel>();
			scroller.transform.SetParent(shop.transform);
			shop.scrollContainer.transform.SetParent(scroller.transform);
			shop.scrollContainer.AddComponent<BoxCollider2D>();
			shop.scrollContainer.AddComponent<ScrollPanelTouchHandler>();
		}
	}

	/// <summary>A shop row has no collider of its own: a touch on it lands on the scroll container behind.</summary>
	public class RowTouch : MonoBehaviour
	{
		private void OnClick()
		{
			GuiController.Instance.getScrollContainer().SendMessage("OnClick");
		}
	}
}
