/*
 * Drives the in-run heads-up display. Each frame, onUpdate polls GameStats and PowerupManager and
 * rewrites labels only when their values change. It also animates the banana counter, blinks the
 * magnet icon and fills the power-dash bars. initHUD clears per-run flags and hides the optional
 * widgets. setHudVisible then picks which widgets show, gated by _canShowBars and
 * _showingPowerbarOnly. Button handlers start a boost or a revive, while the pause, revive and
 * timeout paths leave through playTweens with goToNextMenu.
 */
using UnityEngine;

public class GuiHud : GuiMenuBase
{
    /// <summary>
    /// Half of a blink cycle: once 5 s or less of magnet remain, the icon toggles every 0.2 s, so
    /// one on-off cycle takes 0.4 s.
    /// </summary>
    private const float MAGNET_BLINK_TIME = 0.2f;
    /// <summary>
    /// Length of the banana counter pop after a pickup; onUpdate divides the remaining timer by
    /// this to get a fraction that falls from 1 to 0.
    /// </summary>
    private const float TIME_UPDATING_LABEL_SIZE = 0.166667f; //0.166 segs

    /// <summary>
    /// Meters after which updateBoostIcons withdraws the cheetah boost buttons for the rest of the
    /// run.
    /// </summary>
    private const int BOOST_BUTTON_DISSAPEAR_DISTANCE = 40;
    /// <summary>
    /// Seconds the revive heart button stays up before onUpdate gives up and switches to the Revive
    /// menu.
    /// </summary>
    private const float RESUCITATE_TIME = 4.0f;

    /// <summary>
    /// Not read anywhere.
    /// </summary>
    private const float REQUIRED_BANANAS = 11;

    //gos
    public UI2DSprite waterBounceIcon;
    public UI2DSprite bananaDashIcon;
    public UI2DSprite magnetIcon;
    
    public UIButton buttonHeart;
    public UIButton buttonCheetah1;
    public UIButton buttonCheetah2;
    
    public UILabel heartNumber;
    public UILabel cheetah1Number;
    public UILabel cheetah2Number;
    
    public UITexture boarEnergy;
    public UIWidget boarBar;
    public UIProgressBar tackleProgressBar;
    public UIProgressBar tackleProgressBarRed;
    public GameObject tackleReady; //powerDash
    public GameObject tackleReadyRed; //powerDash Red

    public UIWidget powerDashAllElements;
    
    public UILabel bananaCounter;
    public UILabel metersCounter;
    public UI2DSprite bananaHUD;
    public UIWidget hudLeftElements;

    public UIWidget pauseButton;

    //other
    [HideInInspector] public bool _showingPowerbarOnly = false;

    public bool _showingBackButton = false;

    /// <summary>
    /// Tracks whether a magnet is active; the blink fields only toggle the icon's visibility on top
    /// of it, so setHudVisible reads this flag rather than the icon.
    /// </summary>
    private bool _magnetIconShow = false;
    private bool _magnetIconBlinkState = false;
    private float _magnetIconBlinkTimer = 0;

    private bool _redTackleBarActive = false;

    /// <summary>
    /// Last values written to the labels; onUpdate compares against them so each label is rebuilt
    /// only when its value changes.
    /// </summary>
    private int _lastBananas;
    private int _lastMeters;
    private int _lastScore;
    private float _lastTackleValue;

    /// <summary>
    /// Once either boost is used, or the buttons are withdrawn past the distance limit, these flags
    /// block the other boost and keep setHudVisible from reshowing the buttons.
    /// </summary>
    private bool _simpleBoostUsed = false;
    private bool _doubleBoostUsed = false;
    private bool _showingBoostIcon = false;

    /// <summary>
    /// Keeps setHudVisible to at most one full-power-bar item per run; cleared by initHUD.
    /// </summary>
    private bool _fullPowerDashUsed = false;
    /// <summary>
    /// Seconds left on the revive offer; above zero only while the heart button is offered.
    /// </summary>
    private float _resuscitateRemaining = 0;
    private float _newBananaScaleTimer = 0;

    /// <summary>
    /// While _firstTimeShowingHUD is true, the first frame with _canShowBars set calls
    /// setHudVisible(true) once.
    /// </summary>
    private bool _firstTimeShowingHUD = true;
    private bool _canShowBars = false;

    private Transform _bananaCounterTransform;

    public UILabel multiplierLabel;
    public GameObject multiplierBG;
    public UILabel scoreLabel;

    /// <summary>
    /// Allows the heart revive offer only once per run; restored only by a full initHUD.
    /// </summary>
    private bool _oneTimePerRun = true;

    protected override void onEnableActions()
    {
        // Only a run entered from the main menu resets the HUD; returning from any other menu
        // keeps the current run's state.
        if (Singleton<GuiController>.Instance.getLastMenuType() == GuiController.MenuType.MainMenu)
        {
            this.initHUD(true);
        }

        AnalyticsManager.instance.RegisterScreen("Hud");
    }

    protected override void onDisableActions()
    {
    }

    //Inits a new run of the game
    public void initHUD(bool fullReset = true)
    {
        // These per-run flags are cleared on every call, whatever fullReset is.
        _simpleBoostUsed         = false;
        _doubleBoostUsed         = false;
        _resuscitateRemaining    = 0.0f;

        _showingBoostIcon        = false;
        _fullPowerDashUsed       = false;
        _showingBackButton       = false;

        _newBananaScaleTimer     = 0.0f;

        _showingPowerbarOnly     = false;

        _newBananaScaleTimer     = 0.0f;
        
        _redTackleBarActive      = false;
        _lastTackleValue         = 0.0f;

        // Cached because onUpdate rescales the banana label on every frame of its pop animation.
        _bananaCounterTransform  = bananaCounter.transform;
        _bananaCounterTransform.localScale = new Vector3(1.0f, 1.0f); //animated when we get a banana

        

        // A full reset zeroes the counters and bars and holds the optional widgets back until
        // _canShowBars is set. A partial reset keeps meters, score, bar values and the one-revive
        // flag, and lets the bars show at once.
        if (fullReset)
        {
            _lastMeters              = 0;
            _lastScore               = 0;
            metersCounter.text       = _lastMeters + "m";
            scoreLabel.text          = _lastScore.ToString();

            multiplierLabel.text     = "x" + Singleton<RewardManager>.Instance.getMultiplier();

            tackleProgressBar.value  = 0.0f;
            tackleProgressBarRed.value = 0.0f;
            tackleProgressBarRed.gameObject.SetActive(false);

            _canShowBars             = false;
    
            _oneTimePerRun           = true;
            _firstTimeShowingHUD     = true;
            
        }
        else
        {
            _canShowBars             = true;
        }

        // Optional widgets start hidden; setHudVisible turns back on those whose conditions hold.
        waterBounceIcon.gameObject.SetActive(false);
        bananaDashIcon.gameObject.SetActive(false);
        magnetIcon.gameObject.SetActive(false);
        buttonHeart.gameObject.SetActive(false);
        buttonCheetah1.gameObject.SetActive(false);
        buttonCheetah2.gameObject.SetActive(false);

        boarBar.gameObject.SetActive(false);

        tackleReady.SetActive(false);
        tackleReadyRed.SetActive(false);
        
        hudLeftElements.gameObject.SetActive(false);
        powerDashAllElements.gameObject.SetActive(true);
        bananaCounter.gameObject.SetActive(true);
        metersCounter.gameObject.SetActive(true);
        bananaHUD.gameObject.SetActive(true);
    }

    /// <summary>
    /// Switches to the menu loop and pauses the game before the End tweens run; when they finish,
    /// goToNextMenu opens the Pause menu.
    /// </summary>
    public void pauseGame()
	{
        Singleton<MusicManager>.Instance.playMenuLoop ();
		Singleton<GameLogic>.Instance.Pause(true);
        playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.Pause);
    }

    public void onClickPause()
    {
        // Ignores taps while a tween is running, so a second menu change cannot start on top of
        // the first.
        if (isAnimating())
        {
            return;
        }

        pauseGame();
        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id401_Pause);
        AnalyticsManager.instance.RegisterEvent("Ingame", "Pause Run", "401_Pause");
    }

    public void onClickHeart()
    {
        if (isAnimating())
        {
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        buttonHeart.gameObject.SetActive(false);
        // Zeroing the countdown keeps onUpdate from also opening the Revive menu after the player
        // chose to revive.
        _resuscitateRemaining = 0;
        Singleton<ShopManager>.Instance.useItem(ShopManager.Items.OneUp, 1);
        Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id422_Revive_RedHeart);
        AnalyticsManager.instance.RegisterEvent("Ingame", "Use Utility", "422_Revive_RedHeart");
        Singleton<GameLogic>.Instance.playRebirthAnimation();
    }

    public void onClickSimpleCheeta()
    {
        if (isAnimating())
        {
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);

        // Only one boost kind per run: after a double boost, this tap does nothing beyond the
        // click sound.
        if (!_doubleBoostUsed)
        {
            buttonCheetah1.gameObject.SetActive(false);
            buttonCheetah2.gameObject.SetActive(false);
            _simpleBoostUsed = true;
            _showingBoostIcon = false;

            Singleton<GameLogic>.Instance.mainChar.startCheeta(false);
            GameStats.addValue(Stats.USED_SIMPLE_BOOST, 1);
            GameStats.addValue(Stats.USED_ANY_CHEETAH_BOOST, 1);
            Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id420_Use_Cheetah_Normal);
            AnalyticsManager.instance.RegisterEvent("Ingame", "Use Utility", "420_Use_Cheetah_Normal");
        }
    }

    public void onClickDoubleCheeta()
    {
        if (isAnimating())
        {
            return;
        }

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);

        // Mirrors onClickSimpleCheeta: after a simple boost, this tap does nothing beyond the
        // click sound.
        if (!_simpleBoostUsed)
        {
            buttonCheetah2.gameObject.SetActive(false);
            buttonCheetah1.gameObject.SetActive(false);
            _doubleBoostUsed = true;
            _showingBoostIcon = false;

            Singleton<GameLogic>.Instance.mainChar.startCheeta(true);
            GameStats.addValue(Stats.USED_DOUBLE_BOOST, 1);
            GameStats.addValue(Stats.USED_ANY_CHEETAH_BOOST, 1);
            Singleton<FlurryUtil>.Instance.logEvent(FlurryUtil.Event.id421_Use_Cheetah_Advanced);
            AnalyticsManager.instance.RegisterEvent("Ingame", "Use Utility", "421_Use_Cheetah_Advanced");
        }
    }

    public void showHogBar()
    {
        boarBar.gameObject.SetActive(true);

        boarEnergy.fillAmount = 1.0f;
    }

	public void hideBoarBar()
	{
		boarBar.gameObject.SetActive(false);
	}
	
	public void updateValueBoarBar( int energy, int maxEnergy )
	{
		// Fill is energy over maxEnergy in floating point, e.g. 3 of 4 gives 0.75; without the
		// casts, integer division would round that down to 0.
		boarEnergy.fillAmount = (float)energy / (float)maxEnergy;
	}

    public void showResuscitateHearts()
    {
        // Uses the OneUp item level as the count shown on the heart button.
        int numLives = Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.OneUp);

        // The first call in a run with a level above zero hides the boost buttons and offers the
        // heart for RESUCITATE_TIME seconds. Any later call, or a zero level, goes straight to the
        // Revive menu.
        if ( _oneTimePerRun && numLives > 0 )
        {
            buttonCheetah2.gameObject.SetActive(false);
            buttonCheetah1.gameObject.SetActive(false);

            heartNumber.text = numLives.ToString();
            _resuscitateRemaining = RESUCITATE_TIME;
            buttonHeart.gameObject.SetActive(true);
            _oneTimePerRun = false;
        }
        else
        {
            playTweens(UITweener.MenuTweenType.End, goToNextMenu,GuiController.MenuType.Revive);
        }
    }
    
    public void showMagnet()
    {
        magnetIcon.gameObject.SetActive(true);
        _magnetIconShow = true;
        // Starts visible with a zero timer, so the first frame with 5 s or less left toggles the
        // icon off at once.
        _magnetIconBlinkState = true;
        _magnetIconBlinkTimer = 0;
    }
    
    public void deactivateMagnetHud()
    {
        magnetIcon.gameObject.SetActive(false);
        _magnetIconShow = false;
    }
    
    public void onTackleStart()
    {
        _redTackleBarActive = true;
        // The red bar starts full, then follows the power-dash value in onUpdate while
        // _redTackleBarActive holds.
        tackleProgressBarRed.value = 1.0f;
        tackleProgressBarRed.gameObject.SetActive(true);
        tackleReadyRed.SetActive(true);
    }
    
    public void onTackleEnd()
    {
        _redTackleBarActive = false;
        tackleReady.SetActive(false);
        tackleProgressBarRed.gameObject.SetActive(false);
        tackleReadyRed.SetActive(false);
    }

    protected override void onUpdate()
    {
        float deltaTime = Globals.customDt;

        // Fires once per full reset: it shows the HUD on the first frame after _canShowBars is
        // set.
        if (_canShowBars && _firstTimeShowingHUD)
        {
            setHudVisible(true);
            _firstTimeShowingHUD = false;
        }

        int metersWithMult = GameStats.getMeters();
        if (metersWithMult != _lastMeters)
        {
            this.metersCounter.text = metersWithMult + "m";
            _lastMeters = metersWithMult;
        }

        int scoreWithMult = GameStats.getScore();
        if (scoreWithMult != _lastScore)
        {
            this.scoreLabel.text = scoreWithMult + string.Empty;
            _lastScore = scoreWithMult;
        }

        if (_magnetIconShow)
        {
            float remainingTime = Singleton<PowerupManager>.Instance.magnetTimeRemaining();

            // Hides the icon as soon as the game stops or the magnet runs out; in its last 5
            // seconds, it blinks.
            if (!Singleton<GameLogic>.Instance.isGameRunning() || remainingTime <= 0.0f)
            {
                deactivateMagnetHud();
            }
            else if (remainingTime <= 5.0f)
            {
                _magnetIconBlinkTimer -= deltaTime;

                if (_magnetIconBlinkTimer <= 0.0f)
                {
                    _magnetIconBlinkState = !_magnetIconBlinkState;
                    magnetIcon.gameObject.SetActive(_magnetIconBlinkState);
                    _magnetIconBlinkTimer = MAGNET_BLINK_TIME;
                }
            }
        }

        float tackleValue = Singleton<PowerupManager>.Instance.getPowerDashValue();
        
        // Bars are written only when the polled value changes. Reaching 1.0 shows the ready icon,
        // which stays until onTackleEnd or ResetTackleForTutorial hides it.
        if (_lastTackleValue != tackleValue)
        {
            tackleProgressBar.value = tackleValue;

            if (_redTackleBarActive)
            {
                tackleProgressBarRed.value = tackleValue;
            }

            _lastTackleValue = tackleValue;

            if (tackleValue >= 1.0f)
            {
                showTackleReady();
            }
        }

        // Counts down the revive offer; on expiry it hides the heart and leaves for the Revive
        // menu.
        if (_resuscitateRemaining > 0.0f)
        {
            _resuscitateRemaining -= deltaTime;
            
            if (_resuscitateRemaining <= 0.0f)
            {
                buttonHeart.gameObject.SetActive(false);
                _resuscitateRemaining = 0.0f;

                playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.Revive);
            }
        }

        // Only runs while a boost button is up, so the button can be withdrawn past the distance
        // limit.
        if (_showingBoostIcon)
        {
            updateBoostIcons();
        }

        int currentBananas = GameStats.getBananas();
        if (currentBananas != _lastBananas)
        {
            this.bananaCounter.text = currentBananas.ToString();
            _lastBananas = currentBananas;
            _newBananaScaleTimer = TIME_UPDATING_LABEL_SIZE;
        }

        // Pop animation: timer / 0.166667 falls from 1 to 0 and is multiplied by 0.4π (about
        // 1.26). E.g. a 0.0333 s frame after a pickup leaves 0.1333 s, fraction 0.8, scale about
        // 2.0. The final frame snaps the scale back to 1.
        if (_newBananaScaleTimer > 0.0f)
        {
            _newBananaScaleTimer -= deltaTime;

            if (_newBananaScaleTimer <= 0.0f)
            {
                _bananaCounterTransform.localScale = new Vector3(1.0f, 1.0f);
            }
            else
            {
                float time = _newBananaScaleTimer / TIME_UPDATING_LABEL_SIZE;
                time *= Mathf.PI * 0.4f;
                _bananaCounterTransform.localScale = new Vector3(1.0f + time, 1.0f + time);
            }
        }
    }

    private void updateBoostIcons()
    {
        // Marking both boosts used keeps setHudVisible from reshowing the buttons later in the
        // run.
        if (GameStats.getMeters() > BOOST_BUTTON_DISSAPEAR_DISTANCE)
        {
            buttonCheetah1.gameObject.SetActive(false);
            buttonCheetah2.gameObject.SetActive(false);
            
            _simpleBoostUsed = true;
            _doubleBoostUsed = true;
            _showingBoostIcon = false;
        }
    }

    public void showTackleReady()
    {
        tackleReady.SetActive(true);
    }

    public bool isTackleIconReady()
    {
        // Reads the ready icon's own active flag, not its visibility in the hierarchy.
        return tackleReady.activeSelf;
    }

    public void setHudVisible(bool visible)
    {
        bool show = visible;
        // Each widget is toggled only when its state differs. The pause button and power-dash
        // group follow visible alone; the rest also need _canShowBars and are skipped in
        // powerbar-only mode.
        if (pauseButton.gameObject.activeInHierarchy != show)       pauseButton.gameObject.SetActive(show);

        show = visible;
        if (powerDashAllElements.gameObject.activeInHierarchy != show)       powerDashAllElements.gameObject.SetActive(show);

        if (!_showingPowerbarOnly)
        {
            show = visible && _canShowBars;
            if (hudLeftElements.gameObject.activeInHierarchy != show)       hudLeftElements.gameObject.SetActive(show);

            show = visible && _canShowBars && Singleton<PowerupManager>.Instance.hasBananaDash();
            if (bananaDashIcon.gameObject.activeInHierarchy != show)        bananaDashIcon.gameObject.SetActive(show);

            show = visible  && _canShowBars && Singleton<PowerupManager>.Instance.hasWaterBounce();
            if (waterBounceIcon.gameObject.activeInHierarchy != show)       waterBounceIcon.gameObject.SetActive(show);

            show = visible && _canShowBars && _magnetIconShow;
            if (magnetIcon.gameObject.activeInHierarchy != show)            magnetIcon.gameObject.SetActive(show);

            show = visible  && _canShowBars  && _resuscitateRemaining > 0.0f;
            if (buttonHeart.gameObject.activeInHierarchy != show)           buttonHeart.gameObject.SetActive(show);


            int simpleBoostLevel = Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.SimpleBoost);
            show = visible && _canShowBars && simpleBoostLevel > 0 && !_simpleBoostUsed && !_doubleBoostUsed;
            // The counter label and _showingBoostIcon change only on a call where the button's
            // visibility changes.
            if (buttonCheetah1.gameObject.activeInHierarchy != show)
            {
                buttonCheetah1.gameObject.SetActive(show);
                cheetah1Number.text = simpleBoostLevel.ToString();
                _showingBoostIcon = show;
            }

            int doubleBoostLevel = Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.DoubleBoost);
            show = visible && _canShowBars && doubleBoostLevel > 0 && !_doubleBoostUsed && !_simpleBoostUsed;
            if (buttonCheetah2.gameObject.activeInHierarchy != show)
            {
                buttonCheetah2.gameObject.SetActive(show);
                cheetah2Number.text = doubleBoostLevel.ToString();
                _showingBoostIcon = show;
            }

            //full power dash
            int fullPowerBarLevel = Singleton<ShopManager>.Instance.getItemLevel(ShopManager.Items.FullPowerBar);
            // The first visible call with bars enabled and a FullPowerBar level above zero fills
            // the power dash and spends one item, once per run.
            show = visible && _canShowBars && fullPowerBarLevel > 0 && !_fullPowerDashUsed;

            if (show)
            {
                GameStats.setValue(Stats.USED_FULL_POWER_BAR, 1);
                _fullPowerDashUsed = true;
                Singleton<PowerupManager>.Instance.setPowerDashFull();
                Singleton<ShopManager>.Instance.useItem(ShopManager.Items.FullPowerBar, 1);
            }
        }
    }

    public void hidePauseButton()
    {
        pauseButton.gameObject.SetActive(false);
    }

    public void showHudPowerbarOnly()
    {
        // Keeps the power-dash group and left elements while hiding the counters, score,
        // multiplier and banana icon; the flag keeps setHudVisible off the left elements.
        _showingPowerbarOnly = true;
        hudLeftElements.gameObject.SetActive(true);
        powerDashAllElements.gameObject.SetActive(true);
        bananaCounter.gameObject.SetActive(false);
        metersCounter.gameObject.SetActive(false);
        scoreLabel.gameObject.SetActive(false);
        multiplierBG.SetActive(false); //non regressive.
        multiplierLabel.gameObject.SetActive(false); //non regressive.
        bananaHUD.gameObject.SetActive(false);
    }

    public void showHudEverything()
    {
        _showingPowerbarOnly =      false;
        // Also allows the optional widgets, so a later setHudVisible(true) can show them.
        _canShowBars =              true;  //non regressive.
        hudLeftElements.gameObject.SetActive(true);
        powerDashAllElements.gameObject.SetActive(true);
        bananaCounter.gameObject.SetActive(true);
        metersCounter.gameObject.SetActive(true);
        scoreLabel.gameObject.SetActive(true);
        multiplierBG.SetActive(true); //non regressive.
        multiplierLabel.gameObject.SetActive(true); //non regressive.
        bananaHUD.gameObject.SetActive(true);
        pauseButton.gameObject.SetActive(true);
    }

    public void showCompleteHUD()
    {
        // Only sets the flag; if a full reset is pending, onUpdate shows the HUD on the next
        // frame.
        _canShowBars = true;
    }

    //hud not pause inside run
    public void hideHudnotPause()
    {
        // The flag is cleared first so setHudVisible(false) hides every optional widget; the pause
        // button, which that call also hides, is then turned back on.
        _canShowBars = false;
        this.setHudVisible(false); //hud
        pauseButton.gameObject.SetActive(true); //pause button
    }

    public void ResetTackleForTutorial()
    {
        // Zeroes the power-dash value at its source as well as on the bar, and hides the ready
        // icon.
        Singleton<PowerupManager>.Instance.setPowerDashValue(0.0f);

        tackleProgressBar.value = 0.0f;
        tackleReady.SetActive(false);
    }
}
