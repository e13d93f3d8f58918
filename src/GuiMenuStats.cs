/*
 * Stats menu: on awake it gathers its GuiStat rows and sets the localized title. Each time it is
 * enabled, it copies objective, hat and parachute counts into the profile, resets the scroll
 * position and plays the Begin tweens. Buttons open leaderboards or achievements through the
 * social manager, and back returns to the main menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuiMenuStats : GuiMenuBase
{
	public GameObject statsParent;
	public List<GuiStat> statList;
	public UIScrollView statScroll;
	public GameObject googlePlayIcon;
	public GameObject gamecenterButton;
	public GameObject crownButton;

    protected override void onAwake()
    {
        base.onAwake();
		// Passing true also collects inactive rows, and the results are written into statList.
		statsParent.GetComponentsInChildren<GuiStat> (true, statList);
		SetTitle (Localization.Get ("ctStatsStats"));
    }

    protected override void onEnableActions()
    {
		//Stats need to be set on UIEnable more than ones.
		GameStats.setToProfile(GameStats.countObjectives(),ProfileData.completedObjectivesCount);
        GameStats.setToProfile(GameStats.countHatsBought(), ProfileData.hatsBought);
        GameStats.setToProfile(GameStats.countParachutesBought(), ProfileData.capesBought);

        statScroll.ResetPosition();
        playTweens(UITweener.MenuTweenType.Begin);

        AnalyticsManager.instance.RegisterScreen("Stats");
    }

	/// <summary>
	/// Not called anywhere. It orders rows by title and places them 52 units apart,
	/// starting at y 158 (158, 106, 54, and so on).
	/// </summary>
	private void sortStats()
	{
		statList.Sort( delegate(GuiStat GO1, GuiStat GO2)
             {
                 // Orders rows by the text of their title labels.
                 return GO1.titleText.text.CompareTo(GO2.titleText.text);
             });
		
		var startPosY = 158f;
		var middlePos = -52f ;
		
		for ( int i = 0; i < statList.Count; i++ )
		{
		    statList[ i ].gameObject.transform.localPosition = new Vector3( -11f, ( startPosY + middlePos * i ), 0.0f );
		}
	}

    public void onClickLeaderboard()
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

    public void onClickAchievements()
    {
        if (isAnimating())
    	{
    		return;
    	}

        Singleton<FastSoundsManager>.Instance.playFastSound(FastSoundsManager.FastSounds.HitButton);
        Singleton<BKSocialManager>.Instance.showAchievements();
    }
	
	//Esto no lo veo como 'pauseable'
	public override void onPressBackButton()
	{
		if (isAnimating())
		{
			return;
		}

		// Ignored while animating; otherwise the End tweens close the parts, and goToNextMenu
		// returns to the main menu.
		playTweens(UITweener.MenuTweenType.End, goToNextMenu, GuiController.MenuType.MainMenu);
	}
}
