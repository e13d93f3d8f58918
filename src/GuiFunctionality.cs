using UnityEngine;

/// <summary>
/// Button actions of the older GUI, routed to the current one: MAIN_MENU switches to the main menu
/// through GuiController. The mission popup fields point at the mission popup part.
/// </summary>
public class GuiFunctionality : Singleton<GuiFunctionality>
{
	public enum GUIAction
	{
		MAIN_MENU
	}

	public GuiPartMissionPopup _popupMissions;
	public Animator _popupMissionsAnimator;

	public void doClickAction(GUIAction action)
	{
		switch (action)
		{
			case GUIAction.MAIN_MENU:
				GuiController.Instance.goToNextMenu(GuiController.MenuType.MainMenu);
				break;
		}
	}
}
