/*
 * Shows the credits screen: it sets its title on awake, restarts the scrolling credits tween each
 * time it is enabled, and goes back to Options through the End tweens.
 */
using UnityEngine;

public class GuiCredits : GuiMenuBase
{
    public DragTweenPosition _creditsTween;

    protected override void onAwake()
    {
        base.onAwake();

        this.SetTitle( Localization.Get( "ctCreditsCredits" ) );
    }

    protected override void onEnableActions()
    {
        _creditsTween.resetToBeginning();
        _creditsTween.from.y = -185;

        this.playTweens( UITweener.MenuTweenType.Begin, null, GuiController.MenuType.None );

        AnalyticsManager.instance.RegisterScreen( "Credits" );
    }

    public override void onPressBackButton()
    {
        if ( this.isAnimating() )
        {
            return;
        }
        // Back presses are ignored while animating. Otherwise the End tweens run and then Options
        // opens.
        this.playTweens( UITweener.MenuTweenType.End, this.goToNextMenu, GuiController.MenuType.Options );
    }
}
