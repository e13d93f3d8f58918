/*
 * Main menu screen: on enable it plays the Begin tweens, whose callback tells GameLogic the intro
 * has finished, and resets the side panel to closed. onClickToggleMenu opens or closes the panel
 * with its own tweens, swaps the arrows and refreshes the shop badge. Navigation buttons leave
 * through EndSpecial tweens, or End for Play with the panel closed, with goToNextMenu or startGame
 * as the callback. Social buttons stay on this screen and only call the social manager or open a
 * web page.
 */
using UnityEngine;

public class GuiMainMenu : GuiMenuBase
{
    public UILabel _shopCounter;
    
    public GameObject mainMenuRedIndicator;
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject googlePlayIcon;
    public GameObject twitterButton;
    public GameObject facebookButton;
    private bool _menuOpen;

    protected override void onAwake()
    {
        base.onAwake();

        // Caches the panel and special-exit tween sets so that later playTweens calls can run
        // them; base.onAwake runs first.
        cacheTweensForType(tweenObjects, UITweener.MenuTweenType.OpenMenu);
        cacheTweensForType(tweenObjects, UITweener.MenuTweenType.CloseMenu);
        cacheTweensForType(tweenObjects, UITweener.MenuTweenType.EndSpecial);
    }

    protected override void onEnableActions()
    {
        playTweens(UITweener.MenuTweenType.Begin, endInitialShowingMainMenu, GuiController.MenuType.None);

        // The panel starts closed each time the menu is shown, with only the left arrow visible.
        _menuOpen = false;
        leftArrow.SetActive(true);
        rightArrow.SetActive(false);

        AnalyticsManager.instance.RegisterScreen("Main Menu");
    }

    protected override void onDisableActions()
    {
    }

    public void onClickGoogleSignIcon()
    {
        if (isAnimating ())
		{
			return;
		}

        Singleton<BKSocialManager>.Instance.login();
    }

    public void onClickPlay()
    {
        if (isAnimating())
        { 
            return;
        }
        // With the panel open, the EndSpecial set is used; both paths end in startGame heading to
        // the Hud.
        if (_menuOpen)
        { 
            playTweens(UITweener.MenuTweenType.EndSpecial, startGame, GuiController.MenuType.Hud);
        }
        else
        {
            playTweens(UITweener.MenuTweenType.End, startGame, GuiController.MenuType.Hud);
        }
    }

    public void onClickShop()
    {
        if (isAnimating())
        {
            return;
        }
        
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        // EndSpecial exit; goToNextMenu then opens the Shop that playTweens recorded.
        playTweens(UITweener.MenuTweenType.EndSpecial, goToNextMenu, GuiController.MenuType.Shop);
    }

    public void onClickGameCenter()
    {
        if (isAnimating())
        {
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);

        Singleton<BKSocialManager>.Instance.showLeaderboards();

        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id104_Visit_GameCenter);
        AnalyticsManager.instance.RegisterEvent("Flow", "Press Menu Button", "104_Visit_GameCenter");
    }

    public void onClickMissions()
    {
        if (isAnimating())
        {
            return;
        }
        
        Singleton<FastSoundsManager>.Instance.playFastSound (FastSoundsManager.FastSounds.HitButton);
        playTweens(UITweener.MenuTweenType.EndSpecial, goToNextMenu, GuiController.MenuType.Missions);
    }

    public void onClickStats()
    {
        if (isAnimating())
        { 
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        playTweens(UITweener.MenuTweenType.EndSpecial, goToNextMenu, GuiController.MenuType.Stats);
    }

    public void onClickOptions() //more button
    {
        if (isAnimating())
        { 
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        playTweens(UITweener.MenuTweenType.EndSpecial, goToNextMenu, GuiController.MenuType.Options);
    }

    public void onClickFacebook()
    {
        if (isAnimating())
        { 
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);

        Application.OpenURL("http://www.facebook.com/examplestudio");

        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id105_Visit_Facebook_Page);
        AnalyticsManager.instance.RegisterEvent("Flow", "Press Menu Button", "105_Visit_Facebook_Page");
    }

    public void onClickTwitter()
    {
        if (isAnimating())
        { 
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        Application.OpenURL("http://www.twitter.com/examplestudio");

        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id106_Visit_Twitter_Page);
        AnalyticsManager.instance.RegisterEvent("Flow", "Press Menu Button", "106_Visit_Twitter_Page");
    }

    public void onClickToggleMenu()
    {
        if (isAnimating())
        {
            return;
        }

        Singleton<SoundManager>.Instance.playSound(Singleton<GuiController>.Instance.windowSound, false);
        Singleton<SoundManager>.Instance.playSound(Singleton<GuiController>.Instance.lateralWindowSound, false);

        // The sounds play first, then the panel flips state.
        setMainMenuOpen(!_menuOpen);

        int availableItems = Singleton<ShopManager>.Instance.getAllItemsAvailableCount();
        
        // The badge shows only for a positive count; the label is written either way.
        if (availableItems > 0)
        {
            mainMenuRedIndicator.SetActive(true);
            _shopCounter.text = availableItems.ToString();
        }
        else
        {
            mainMenuRedIndicator.SetActive(false);
            _shopCounter.text = availableItems.ToString();
        }
    }

    private void setMainMenuOpen(bool value = true)
    {
        _menuOpen = value;

        // Panel tweens pass no callback and MenuType.None, so they never change menus.
        if (_menuOpen)
        {
            playTweens(UITweener.MenuTweenType.OpenMenu, null, GuiController.MenuType.None);
            leftArrow.SetActive(false);
            rightArrow.SetActive(true);
        }
        else
        {
            playTweens(UITweener.MenuTweenType.CloseMenu, null, GuiController.MenuType.None);
            leftArrow.SetActive(true);
            rightArrow.SetActive(false);
        }
    }

    private void endInitialShowingMainMenu()
    {
        // Completion callback of the Begin tweens started in onEnableActions.
        Singleton<GameLogic>.Instance.OnMainMenuIntroFinished();
    }

    private void startGame()
    {
        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id400_Play);
        AnalyticsManager.instance.RegisterEvent("Ingame", "Start Run", "400_Play");
        // Switches to the Hud recorded by onClickPlay's playTweens call before the run is started.
        goToNextMenu();
        Singleton<GameLogic>.Instance.startPlaying(true);
    }
}
