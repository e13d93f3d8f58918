using UnityEngine;

/// <summary>
/// End-of-run screen: the run's score, distance and bananas kept by GuiController.commitStats,
/// beside the bests. On its first showing after a run it records the run (best score, runs
/// played, save), publishes the distance and shows the game-over ad; it offers BKAdManager's
/// current promo, and gives back the info bar's shop buttons that the missions screen hid.
/// </summary>
public class GuiScoreScreen : GuiMenuBase
{
	public UILabel scoreLabel;
	public UILabel distanceLabel;
	public UILabel bananasLabel;
	public UILabel bestScoreLabel;
	public UILabel bestDistanceLabel;
	public UILabel bestBananasLabel;
	public GameObject promotion;

	private bool _runRecorded = false;

	protected override void onEnableActions()
	{
		GuiController gui = GuiController.Instance;
		if (!_runRecorded)
		{
			_runRecorded = true;
			if (gui.TempScore > ProfileManager.getData(ProfileData.bestScore))
			{
				ProfileManager.setData(ProfileData.bestScore, gui.TempScore);
			}
			ProfileManager.addData(ProfileData.timesPlayed, 1);
			ProfileManager.saveData(true);
			BKSocialManager.Instance.publishScore(gui.TempDistance, BKSocialManager.DISTANCE_LEADERBOARD);
			BKAdManager.Instance.showGameOverAd();
		}

		scoreLabel.text = gui.TempScore.ToString();
		distanceLabel.text = gui.TempDistance + "m";
		bananasLabel.text = gui.TempBananas.ToString();
		bestScoreLabel.text = ProfileManager.getData(ProfileData.bestScore).ToString();
		bestDistanceLabel.text = ProfileManager.getData(ProfileData.bestDistance) + "m";
		bestBananasLabel.text = ProfileManager.getData(ProfileData.bananaBest).ToString();

		gui.showButtonsInfoBar(true);
		setPromotionActive(canShowPromo());
		playTweens(UITweener.MenuTweenType.Begin);
		AnalyticsManager.instance.RegisterScreen("Score");
	}

	/// <summary>
	/// BKAdManager's current promo when its cycle shows one; a video promo also waits until it can
	/// pay again (the heart video only once).
	/// </summary>
	private bool canShowPromo()
	{
		BKAdManager ads = BKAdManager.Instance;
		bool show = ads.showPromos();
		switch (ads.getPromoType())
		{
			case BKAdManager.PromoType.BANANA_VIDEO: return show && ads.canShowBananaPromo();
			case BKAdManager.PromoType.HEART_VIDEO: return show && ads.canShowHeartPromo();
		}
		return show;
	}

	public void setPromotionActive(bool active)
	{
		promotion.SetActive(active);
		BKAdManager.Instance.setPromoActive(active);
	}

	public void onClickPromo()
	{
		if (isAnimating())
		{
			return;
		}
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		BKAdManager.Instance.promoClicked();
	}

	/// <summary>
	/// Back to the main menu, resetting the game as the pause menu's main-menu button does.
	/// </summary>
	public void onClickHome()
	{
		if (isAnimating())
		{
			return;
		}
		FastSoundsManager.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
		_runRecorded = false;
		BKSocialManager.Instance.resetSocialElements();
		MissionManager.resetCurrentMissions();
		GuiController.Instance.ResetTempStats();
		GuiController.Instance.restartGame(false, true);
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.MainMenu);
		MissionManager.resetCurrentCumulativeMissionTempValues();
	}
}
