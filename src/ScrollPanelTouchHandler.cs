using UnityEngine;

public class ScrollPanelTouchHandler : MonoBehaviour
{
	public void OnClick()
	{
		GameObject scrollContainer = Singleton<GuiController>.Instance.getScrollContainer();
		// World y is scaled by 320 to match the widgets' localSize units.
		float num = UICamera.lastWorldPosition.y * 320f;
		for (int i = 0; i < scrollContainer.transform.childCount; i++)
		{
			BarItem component = scrollContainer.transform.GetChild(i).gameObject.GetComponent<BarItem>();
			// Top edge of the item's closed background.
			float num2 = component.BackGround.transform.position.y * 320f + component.BackGround.localSize.y / 2f;
			float num3;
			// An open item's bottom edge comes from its expanded background, so its taller area is
			// hit-tested.
			if (component.isOpen())
			{
				num3 = component.BackGroundOpenB.transform.position.y * 320f - component.BackGroundOpenB.localSize.y / 2f;
			}
			else
			{
				num3 = component.BackGround.transform.position.y * 320f - component.BackGround.localSize.y / 2f;
			}
			if (num3 < num && num2 > num)
			{
				if (component.item.canOpen())
				{
					component.open(!component.isOpen(), true);
				}
				// Only the first item under the tap is handled, even if it cannot open.
				break;
			}
		}
	}
}
