/*
 * Handles a tap on the scroll panel by finding the BarItem whose vertical span contains the tap
 * and toggling it open or closed.
 */
using UnityEngine;

public class ScrollPanelTouchHandler : MonoBehaviour
{
	public void OnClick()
	{
		GameObject scrollContainer = Singleton<GuiController>.Instance.getScrollContainer();
		// World y is scaled by 320 so it can be compared with the backgrounds' local sizes.
		float tapY = UICamera.lastWorldPosition.y * 320f;
		for (int i = 0; i < scrollContainer.transform.childCount; i++)
		{
			BarItem barItem = scrollContainer.transform.GetChild(i).gameObject.GetComponent<BarItem>();
			float itemTop = barItem.BackGround.transform.position.y * 320f + barItem.BackGround.localSize.y / 2f;
			float itemBottom;
			if (barItem.isOpen())
			{
				// An open item reaches down to the bottom of its open background.
				itemBottom = barItem.BackGroundOpenB.transform.position.y * 320f - barItem.BackGroundOpenB.localSize.y / 2f;
			}
			else
			{
				itemBottom = barItem.BackGround.transform.position.y * 320f - barItem.BackGround.localSize.y / 2f;
			}
			if (itemBottom < tapY && itemTop > tapY)
			{
				if (barItem.item.canOpen())
				{
					barItem.open(!barItem.isOpen(), true);
				}
				// The first item hit ends the search, even if it cannot open.
				break;
			}
		}
	}
}
