/*
 * Keeps one menu screen active at a time and shows or hides the shared parts around it: back
 * button, green background, info bar, popup, black screen and input blocker. Screens and parts are
 * indexed by their own type at awake, so every later lookup goes through the two dictionaries.
 * Most screen-specific calls are forwarded only while the matching menu type is current, and are
 * otherwise ignored. Update handles the Escape key and runs at most one pending callback when an
 * animator reaches a given state. Application pause and focus events are turned into the game's
 * pause flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuiController : Singleton<GuiController>
{
    // ------------------------------------------
    // -     CONSTANTS                        -
    // ------------------------------------------

    private const float callbackAfterAnimationFailSafeTime = 5f;

    // ------------------------------------------
    // -     ENUMS                            -
    // ------------------------------------------

    public enum MenuType
    {
        None,
        MainMenu,
        Hud,
        Shop,
        Pause,
        ScoreScreen,
        Missions,
        Stats,
        ShopItems,
        Credits,
        Options,
        Revive,
        NoGoldenHearts,

        MAX
    }

    public enum ShopType
    {
        MoreBananas,
        MoreHearts,
        Parachutes,
        Hats,
        Utilities,
        Powers,
        SuperPowers,

        MAX
    }

    public enum MenuPartType
    {
        None,
        BackButton,
        InfoBar,
        GreenBackground,
        MissionPopup,
        Fps,
        BlackBackground,
        Popup,
        BlockInputBackground,

        MAX
    }

    // ------------------------------------------
    // -     PUBLIC ATTRIBUTES                -
    // ------------------------------------------
    public GuiMenuBase[] menus;
    public GuiMenuPartBase[] menuParts;
    public AudioClip windowSound;
    public AudioClip lateralWindowSound;
    public AudioClip buySound;
    public Camera guiCamera;
    public bool useFps;

    // ------------------------------------------
    // -     PRIVATE ATTRIBUTES               -
    // ------------------------------------------

    private GuiMenuBase _currentMenu = null;
    private MenuType _currentMenuType = MenuType.None;
    private MenuType _lastMenuType = MenuType.None;
    /// <summary>
    /// Score, distance and bananas copied out of GameStats by commitStats, so they stay readable
    /// after GameStats is reset.
    /// </summary>
    private int _tempBananas = 0;
    private int _tempDistance = 0;
    private int _tempScore = 0;
    // ------------------------------------------
    // -     GETTERS / SETTERS                -
    // ------------------------------------------

    public MenuType getCurrentMenuType()
    {
        return _currentMenuType;
    }

    public MenuType getLastMenuType()
    {
        return _lastMenuType;
    }

    public int TempBananas
    {
        get { return _tempBananas; }
    }

    public int TempDistance
    {
        get { return _tempDistance; }
    }

    public int TempScore
    {
        get { return _tempScore; }
    }

    // ------------------------------------------
    // -     METHODS                          -
    // ------------------------------------------

    private Dictionary<MenuType, GuiMenuBase> _menusReady =
        new Dictionary<MenuType, GuiMenuBase>();

    private Dictionary<MenuPartType, GuiMenuPartBase> _menuPartsReady =
        new Dictionary<MenuPartType, GuiMenuPartBase>();

    bool _showingBlackScreen = false;
    public bool isShowingBlackScreen()
    {
        return _showingBlackScreen;
    }

    ShopType _nextShopType = ShopType.Powers;

    public ShopType getNextShopType()
    {
        return _nextShopType;
    }

    ShopType _lastShopType = ShopType.Powers;
    public ShopType getLastShopType()
    {
        return _lastShopType;
    }

    public void setNextShopType(ShopType type)
    {
        // The previous "next" value becomes "last". Example: starting from Powers/Powers,
        // setNextShopType(Hats) gives last=Powers, next=Hats; calling it again with Hats gives
        // last=Hats.
        _lastShopType = _nextShopType;
        _nextShopType = type;
    }

    protected override void onAwake()
    {
        // Each entry is keyed by the type it reports itself. If two entries share a type, the
        // later one in the array wins.
        for( int i = 0; i < menus.Length; i++ )
        {
            _menusReady[menus[i].menuType] = menus[i];
        }

        for( int i = 0; i < menuParts.Length; i++ )
        {
            _menuPartsReady[menuParts[i].menuPartType] = menuParts[i];
        }
    }

    void Start()
    {
        if( useFps )
        {
            // The Fps part must be registered in menuParts when useFps is set, or the dictionary
            // lookup throws.
            _menuPartsReady[MenuPartType.Fps].gameObject.SetActive( true );
        }

        changeToMenu( MenuType.MainMenu );
    }

    // Switchs from the current menu to the specified one.
    public void changeToMenu( MenuType type )
    {
        // Unregistered types are logged and ignored, so the current menu stays active.
        if( _menusReady.ContainsKey( type ) == false )
        {
            Debug.LogError( "Unregistered menu type " + type );
            return;
        }

        GuiMenuBase menu = _menusReady[type];

        // Show back button if needed.
        if( menu.showingBackButton() )
        {
            // A part is only switched on when the previous menu did not already show it. Parts are
            // never hidden here; hiding is left to closeGuiParts, which must run before the switch
            // for a part to disappear.
            if( _currentMenu == null ||
                _currentMenu.showingBackButton() == false )
            {
                _menuPartsReady[MenuPartType.BackButton].gameObject.SetActive( true );
            }
        }

        // Show green background if needed.
        if( menu.showingGreenBackground() )
        {
            if( _currentMenu == null ||
                _currentMenu.showingGreenBackground() == false )
            {
                _menuPartsReady[MenuPartType.GreenBackground].gameObject.SetActive( true );
            }
        }

        // Show Info Bar if needed.
        if( menu.showingInfobar() )
        {
            if( _currentMenu == null ||
                _currentMenu.showingInfobar() == false )
            {
                _menuPartsReady[MenuPartType.InfoBar].gameObject.SetActive( true );
            }
        }

        if( _currentMenu != null )
        {
            _currentMenu.gameObject.SetActive( false );
        }
        _currentMenu = menu;
        // After closeCurrentMenu the current type is None, so the next change records None as the
        // last menu type.
        _lastMenuType = _currentMenuType;
        _currentMenuType = _currentMenu.menuType;

        _currentMenu.gameObject.SetActive( true );
    }

    public void closeCurrentMenu()
    {
        if( _currentMenu != null )
        {
            _currentMenu.gameObject.SetActive( false );
            _currentMenu = null;
            _currentMenuType = MenuType.None;
        }
    }

    public void hudShowBoarBar()
    {
        // Each Hud wrapper does nothing, or returns a default, unless the Hud menu is current. The
        // cast expects the Hud entry to be a GuiHud.
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).showHogBar();
    }

    public void hudHideBoarBar()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).hideBoarBar();
    }

    public void hudUpdateValueBoarBar( int energy, int maxEnergy )
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).updateValueBoarBar( energy, maxEnergy );
    }

    public void hudShowResuscitateHearts()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).showResuscitateHearts();
    }

    public void hudShowMagnet()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).showMagnet();
    }

    public void hudOnTackleStart()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).onTackleStart();
    }

    public void hudOnTackleEnd()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).onTackleEnd();
    }

    public void hudshowCompleteHUD()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).showCompleteHUD();
    }

    public void setHudVisible( bool value )
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).setHudVisible( value );
    }
    public bool isTackleIconReady()
    {
        if( _currentMenuType != MenuType.Hud ) { return false; }
        return ( (GuiHud) _currentMenu ).isTackleIconReady();
    }

    public void initHUD( bool value )
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).initHUD( value );
    }

    public void clickPause()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).onClickPause();
    }

    public void hideHudnotPause()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).hideHudnotPause();
    }

    public void hidePauseButton()
    {
        if ( _currentMenuType != MenuType.Hud ) { return; }
        ((GuiHud) _currentMenu).hidePauseButton();
    }

    public void showHudPowerbarOnly()
    {
        if ( _currentMenuType != MenuType.Hud ) { return; }
        ((GuiHud) _currentMenu).showHudPowerbarOnly();
    }

    public void showHudEverything()
    {
        if ( _currentMenuType != MenuType.Hud ) { return; }
        ((GuiHud) _currentMenu).showHudEverything();
    }

    public void ResetTackleForTutorial()
    {
        if( _currentMenuType != MenuType.Hud ) { return; }
        ( (GuiHud) _currentMenu ).ResetTackleForTutorial();
    }

    public float GetTackleProgressForTutorial()
    {
        if( _currentMenuType != MenuType.Hud ) { return 0; }
        // Returns 0 outside the Hud. Otherwise it reads the tackle progress bar value directly.
        return ( (GuiHud) _currentMenu ).tackleProgressBar.value;
    }

    public bool IsPauseInTransition()
    {
        if( _currentMenuType != MenuType.Pause) { return false; }
        // Only true while the Pause menu is current and still running its tweens.
        // DoForcedPauseFlow uses this to force the pause menu back.
        return ( _currentMenu.isAnimating() );
    }

    public void showMissionPopup( Mission mission )
    {
        GuiMenuPartBase menu = null;
        // The mission popup is a part, not a menu, so it is shown over whatever menu is current
        // without replacing it.
        if( _menuPartsReady.TryGetValue( MenuPartType.MissionPopup, out menu ) == false )
        {
            Debug.LogError( "Unregistered menu type " + MenuPartType.MissionPopup );
            return;
        }

        ( (GuiPartMissionPopup) menu ).SetMissionPopupInfo( mission );

        menu.gameObject.SetActive( true );
    }

    public void changeMission( int index )
    {
        if( _currentMenuType != MenuType.Missions ) { return; }
        ( (GuiMissions) _currentMenu ).changeMission( index );
    }

    public GameObjectThrower getBananaThrower()
    {
        if( _currentMenuType != MenuType.Missions ) { return null; }
        return ( (GuiMissions) _currentMenu ).BananaThrower;
    }

    public void commitStats()
    {
        // A value is only captured while it is still zero, so the first commit after
        // ResetTempStats is kept. Example: commit with score 120 stores 120, and a later commit
        // with score 50 leaves 120. GameStats is then committed and reset.
        if( _tempScore == 0 )
        {
            _tempScore = GameStats.getScore();
        }

        if( _tempDistance == 0 )
        {
            _tempDistance = GameStats.getMeters();
        }

        if( _tempBananas == 0 )
        {
            _tempBananas = GameStats.getBananas();
        }

        GameStats.commitStats();
        GameStats.reset();
    }

    public void ResetTempStats()
    {
        _tempScore = 0;
        _tempBananas = 0;
        _tempDistance = 0;
    }

    public void setPromotionActive( bool active )
    {
        if( _currentMenuType != MenuType.ScoreScreen ) { return; }
        ( (GuiScoreScreen) _currentMenu ).setPromotionActive( active );
    }

    public void CheckForRebirth()
    {
        if ( _currentMenuType != MenuType.Revive ) { return; }
        ((GuiRevive) _currentMenu).rebirth();
    }

    public void moreHeartsPopUpShow( bool show )
    {
        if ( _currentMenuType != MenuType.NoGoldenHearts ) { return; }
        ( (GuiMoreHeartsPopup) _currentMenu ).showFreeHeartPromo( show );
    }

    public void StartRebirth()
    {
        
        GuiController.Instance.moreHeartsPopUpShow( false );

        // The hearts charged use the current price, read before setNewGolderHeartsPrice raises it.
        // Swapping these two calls would charge the new price.
        ShopManager.Instance.substractHearts( PowerupManager.Instance.getGolderHeartsNeeded() );
        PowerupManager.Instance.setNewGolderHeartsPrice();

        GameLogic.Instance.playRebirthAnimation();
    }

    public void restartGame( bool startPlaying, bool fullreset = true )
    {
        // A full reset clears GameStats. A partial one keeps them and only restarts the main music
        // loop. Both cases pass on to GameLogic.restart.
        if( fullreset )
        {
            GameStats.reset();
        }
        else
        {
            MusicManager.Instance.playMainLoop();
        }

        GameLogic.Instance.restart( startPlaying, fullreset );
    }

    public void endRestartHud( bool fullreset = true )
    {
        // The Hud must be made current first, because initHUD and setHudVisible are ignored for
        // any other menu.
        changeToMenu( MenuType.Hud );
        initHUD( fullreset );
        setHudVisible( true );
    }

    public void onPressBackButton()
    {
        FastSoundsManager.Instance.playFastSound( FastSoundsManager.FastSounds.HitButton );
        // Requires a current menu. Update only reaches this call after menuHasBackButton confirmed
        // one.
        _currentMenu.onPressBackButton();
    }

    public void closeGuiParts( MenuType type )
    {
        // These flags stay false when type is None, so every part the current menu shows is hidden
        // without logging an error.
        bool hasBackButton = false;
        bool hasGreenBackground = false;
        bool hasInfoBar = false;
        if( _menusReady.ContainsKey( type ) )
        {
            GuiMenuBase otherMenu = _menusReady[type];
            hasBackButton = otherMenu.showingBackButton();
            hasGreenBackground = otherMenu.showingGreenBackground();
            hasInfoBar = otherMenu.showingInfobar();
        }
        else if( type != MenuType.None )
        {
            Debug.LogError( "Unregistered menu type " + type );
        }

        // A part is hidden only if the current menu shows it and the target menu does not. Shared
        // parts stay visible across the switch. A current menu must exist here.
        if( _currentMenu.showingBackButton() && !hasBackButton )
        {
            _menuPartsReady[MenuPartType.BackButton].hidePart();
        }

        if( _currentMenu.showingGreenBackground() && !hasGreenBackground )
        {
            _menuPartsReady[MenuPartType.GreenBackground].hidePart();
        }

        if( _currentMenu.showingInfobar() && !hasInfoBar )
        {
            _menuPartsReady[MenuPartType.InfoBar].hidePart();
        }
    }

    public void setDirtyInfoBar()
    {
        GuiPartInfoBar infobar = (GuiPartInfoBar) _menuPartsReady[MenuPartType.InfoBar];
        infobar.setDirty();
    }

    public Vector3 getBananaPositionInfoBar()
    {
        // Returns Vector3.zero when no menu is current or the current menu has no info bar.
        if( _currentMenu == null || _currentMenu.showingInfobar() == false )
        {
            return Vector3.zero;
        }

        GuiPartInfoBar infobar = (GuiPartInfoBar) _menuPartsReady[MenuPartType.InfoBar];
        return infobar.getBananaPosition();
    }

    public Vector3 getHeartPositionInfoBar()
    {
        if( _currentMenu == null || _currentMenu.showingInfobar() == false )
        {
            return Vector3.zero;
        }

        GuiPartInfoBar infobar = (GuiPartInfoBar) _menuPartsReady[MenuPartType.InfoBar];
        return infobar.getHeartPosition();
    }

    public void showButtonsInfoBar( bool value )
    {
        if( _currentMenu == null || _currentMenu.showingInfobar() == false )
        {
            return;
        }

        GuiPartInfoBar infobar = (GuiPartInfoBar) _menuPartsReady[MenuPartType.InfoBar];
        infobar.showButtons( value );
    }

    public bool isIapShopLoaded()
    {
        SuperPower item = ShopManager.Instance._superPowers[0];
        PurchasableItem mpass = Unibiller.GetPurchasableItemById( item.iapKey );

        // The store counts as loaded once the first super power's localized title differs from its
        // key. Equal strings mean the title has not been filled in yet.
        bool isLoaded = (mpass.localizedTitle.CompareTo( item.iapKey ) != 0);

        return isLoaded;
    }

    public void showPopup( PopupManager.PopupConfig config )
    {
        GuiPartPopup popup = (GuiPartPopup) _menuPartsReady[MenuPartType.Popup];
        popup.gameObject.SetActive( true );
        popup.setPopupInfo( config );
    }

    public void closePopup()
    {
        _menuPartsReady[MenuPartType.Popup].gameObject.SetActive( false );
    }

    public bool isMenuAnimating()
    {
        if( _currentMenu == null )
        {
            return false;
        }

        return _currentMenu.isAnimating();
    }

    public bool menuHasBackButton()
    {
        if( _currentMenu == null )
        {
            return false;
        }

        return _currentMenu.showingBackButton();
    }

    public void clickResume()
    {
        if( _currentMenuType != MenuType.Pause ) { return; }
        ( (GuiPause) _currentMenu ).onClickResume();
    }

    public void goToNextMenu( MenuType nextMenu )
    {
        if( _currentMenu == null )
        {
            return;
        }

        // Plays the current menu's End tweens and passes its goToNextMenu and the target type to
        // be called when they finish. With no current menu, nothing happens.
        _currentMenu.playTweens( UITweener.MenuTweenType.End, _currentMenu.goToNextMenu, nextMenu );
    }

    public GameObject getScrollContainer()
    {
        // Assumes the current menu is a GuiShopItem.
        return ( (GuiShopItem) _currentMenu ).scrollContainer;
    }

    public void blockScreenInput()
    {
        _menuPartsReady[MenuPartType.BlockInputBackground].gameObject.SetActive( true );
    }

    public void unblockScreenInput()
    {
        _menuPartsReady[MenuPartType.BlockInputBackground].gameObject.SetActive( false );
    }

    void OnApplicationPause( bool pauseStatus )
    {
        // Both a pause event and loss of focus lead to the same forced pause. Either may arrive
        // for one event; the second call finds the game already paused.
        DoForcedPauseFlow( pauseStatus );
    }

    private void OnApplicationFocus( bool focusStatus )
    {
        DoForcedPauseFlow( !focusStatus );
    }

    void DoForcedPauseFlow( bool pauseStatus )
    {
        // Forced pausing is skipped on the main menu.
        if ( GameLogic.Instance.isOnMainMenu() ) { return; }

        bool isCurrentlyPaused = GameLogic.Instance.isPaused();

        if ( pauseStatus )
        {
            if ( !isCurrentlyPaused )
            {
                if( GameLogic.Instance.isWaitingForStart() || GameLogic.Instance.isGameRunning() )
                {
                    // A running or waiting game is paused through the Hud pause button, so the
                    // pause menu is shown. That only works while the Hud is current. Other states
                    // are paused in GameLogic directly.
                    GuiController.Instance.clickPause();
                }
                else
                {
                    GameLogic.Instance.Pause( pauseStatus );
                }
            }
            else
            {
                // If the pause menu is still animating, it is reopened, so a half-finished
                // transition ends on the pause menu.
                if( IsPauseInTransition() )
                {
                    // lets not flip back, force it to pause menu
                    GuiController.Instance.changeToMenu( GuiController.MenuType.Pause );
                }
            }
        }
        else
        {
            // On return, only a direct pause is lifted, that is, when the game is neither running
            // nor waiting to start. A running game stays on the pause menu until the player
            // resumes.
            if ( isCurrentlyPaused &&
                 !GameLogic.Instance.isWaitingForStart() &&
                 !GameLogic.Instance.isGameRunning() )
            {
                GameLogic.Instance.Pause( false );
            }
        }
    }

    public void showBlackScreen( bool value )
    {
        // Escape input is ignored while this flag is set.
        _showingBlackScreen = value;
        _menuPartsReady[MenuPartType.BlackBackground].gameObject.SetActive( value );
    }

    public delegate void CallbackType();

    protected CallbackType callbackFct;
    private UnityEngine.Animator _currentAnimator;
    private string _animationState;
    private float callbackAfterAnimationFailSafeTimer;

    /// <summary>
    /// Only one callback can be pending. A new call replaces the earlier callback, animator and
    /// state, and restarts the fail-safe timer.
    /// </summary>
    public void callbackAfterAnimation( CallbackType callback, UnityEngine.Animator animator, string state )
    {
        callbackFct = callback;
        _currentAnimator = animator;
        _animationState = state;
        callbackAfterAnimationFailSafeTimer = callbackAfterAnimationFailSafeTime;
    }

    void Update()
    {
        if ( _currentAnimator )
        {
            // Unscaled time lets the fail-safe count down while the game's time scale is paused.
            callbackAfterAnimationFailSafeTimer -= Time.unscaledDeltaTime;
            // Checks only animator layer 0 for the state name. The callback fires at most once,
            // and the animator is cleared even when no callback was given.
            if ( _currentAnimator.GetCurrentAnimatorStateInfo( 0 ).IsName(_animationState) || callbackAfterAnimationFailSafeTimer < 0f )
            {
                if ( callbackFct != null )
                {
                    callbackFct();
                }
                callbackFct = null;
                _currentAnimator = null;
            }
        }

        if ( Input.GetKeyDown( KeyCode.Escape ) && !isShowingBlackScreen() )
        {
            // While a popup is open, Escape closes only the three dismissible popup types. It is
            // consumed in every case, so nothing behind the popup reacts.
            if ( PopupManager.Instance.isPopupActive() )
            {
                switch( PopupManager.Instance.getCurrentType() )
                {
                    case PopupManager.PopupType.YES_NO_POPUP:
                    case PopupManager.PopupType.CONTINUE_POPUP:
                    case PopupManager.PopupType.TEXT_BUTTON_YES_NO_POPUP:
                        PopupManager.Instance.closePopup();
                        break;
                }
                return;
            }

            // The ads SDK gets the next chance to consume the key, for example to close an open
            // ad.
            if ( Heyzap.HeyzapAds.onBackPressed() == true )
            {
                return;
            }

            // Escape is ignored during menu animations. After that the first matching case
            // applies: back button, then pause toggle for a running or waiting game, then the
            // mission screen's continue, then a quit confirmation on the main menu, then home from
            // game over.
            if ( isMenuAnimating() == false )
            {
                if ( menuHasBackButton() )
                {
                    onPressBackButton();
                }
                else if ( GameLogic.Instance.isGameRunning() )
                {
                    if ( GameLogic.Instance.isPaused() )
                    {
                        clickResume();
                    }
                    else
                    {
                        clickPause();
                    }
                }
                else if ( !GameLogic.Instance.isGameRunning() && GameLogic.Instance.isWaitingForStart() )
                {
                    if ( GameLogic.Instance.isPaused() )
                    {
                        clickResume();
                    }
                    else
                    {
                        clickPause();
                    }
                }
                else if ( !GameLogic.Instance.isGameRunning() && canGoBackMissionScreen() )
                {
                    GuiMissions missionScreen = _currentMenu as GuiMissions;
                    if( missionScreen != null )
                    {
                        missionScreen.continueToScore();
                    }
                }
                else if ( GameLogic.Instance.isOnMainMenu() )
                {
                    PopupManager.Instance.showPopup( PopupManager.PopupType.YES_NO_POPUP,
                                                    "closeGameMessage",
                                                    ( delegate
                                                        {
                                                            Application.Quit();
                                                        } ),
                                                    null,
                                                    null,
                                                    false );
                }
                else if ( GameLogic.Instance.IsOnGameOver() )
                {
                    ( (GuiScoreScreen)_currentMenu ).onClickHome();
                }
            }
        }
    }

    public bool canGoBackMissionScreen()
    {
        GuiMissions missionScreen = _currentMenu as GuiMissions;
        if( missionScreen != null )
        {
            // Going back from the mission screen is allowed only when its continue button is
            // active in the hierarchy.
            return missionScreen.continueButton.activeInHierarchy;
        }

        return false;
    }
}
