/*
 * Overlay part: plays Begin tweens when enabled; hidePart plays End tweens and then deactivates
 * the object, and the back click goes to the controller.
 */
using UnityEngine;

public class GuiMenuPartBase : GuiBase
{
    public GuiController.MenuPartType menuPartType;

    protected override void onEnableActions()
    {
        playTweens(UITweener.MenuTweenType.Begin, null, GuiController.MenuType.None);
    }

    public void hidePart()
    {
        playTweens(UITweener.MenuTweenType.End, deactivatePart, GuiController.MenuType.None);
    }

    protected void deactivatePart()
    {
        gameObject.SetActive(false);
    }

    public void onClickBack()
    {
        Singleton<GuiController>.Instance.onPressBackButton();
    }
}
