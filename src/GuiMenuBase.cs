/*
 * Base for full-screen menus: it holds the menu's type, title and layout flags, exposed through
 * virtual getters. It records the target of each tween run, so goToNextMenu, passed as a
 * completion callback, switches to that menu.
 */
using UnityEngine;

public class GuiMenuBase : GuiBase
{
    public GuiController.MenuType menuType;
    public UILabel MenuTitle;
    public bool hasBackButton;
    public bool hasGreenBackground;
    public bool hasInfobar;

    protected GuiController.MenuType _nextMenuType;

    protected void SetTitle(string title)
    {
        if (this.MenuTitle != null)
        {
            this.MenuTitle.text = title;
        }
    }

    public virtual void onPressBackButton()
    {
        Debug.Log("back button pressed");
    }

    public override void playTweens(UITweener.MenuTweenType type, simpleDelegate method = null,
                                           GuiController.MenuType nextMenu = GuiController.MenuType.None)
    {
        _nextMenuType = nextMenu;
        // End and EndSpecial ask the controller to close the GUI parts for the next menu before
        // the exit tweens start.
        if (type == UITweener.MenuTweenType.End || type == UITweener.MenuTweenType.EndSpecial) {
            Singleton<GuiController>.Instance.closeGuiParts(_nextMenuType);
        }
        base.playTweens(type, method, nextMenu);
    }

    public virtual bool showingBackButton()
    {
        return hasBackButton;
    }

    public virtual bool showingGreenBackground()
    {
        return hasGreenBackground;
    }

    public virtual bool showingInfobar()
    {
        return hasInfobar;
    }

    public virtual void goToNextMenu()
    {
        Singleton<GuiController>.Instance.changeToMenu(_nextMenuType);
    }
}
