/*
 * A timed popup for skipping a mission with bananas. open() records the mission's Animator and
 * computes when the next skip becomes available, and Update() redraws the countdown once per
 * second. onSkip() either pays the banana cost and fires the animator's "start" trigger, or offers
 * to send the player to the banana shop. GuiMissions.animating is set while the popup is shown.
 */
using System;
using UnityEngine;

public class GuiSkipPopup : GuiMenuPartBase
{
	private void setPopupInfo()
	{
	}

	public void open(Animator animator)
	{
		GuiMissions.animating = true;
		base.gameObject.SetActive(true);
		this.setPopupInfo();
		this.missionAnimator = animator;
		this.currentSeconds = BKUtils.getSecondsSince2010();
		// The next skip is allowed secondsToNextSkip after the stored time of the last skip, on
		// the same seconds-since-2010 clock.
		this.endSeconds = ProfileManager.getData(ProfileData.missionSkipedDateSeconds) + this.secondsToNextSkip;
		if (this.endSeconds - this.currentSeconds < 0)
		{
			this.skipTime.text = "00:00:00";
		}
		else
		{
			// Seconds × 1000 × 10000 gives DateTime ticks of 100 ns, so 3725 remaining seconds
			// format as "1:02:05".
			DateTime dateTime = new DateTime((this.endSeconds - this.currentSeconds) * 1000L * 10000L);
			this.skipTime.text = dateTime.ToString("H:mm:ss");
		}
	}

	public void close()
	{
		base.gameObject.SetActive(false);
		GuiMissions.animating = false;
	}

	public void Update()
	{
		int secondsSince = BKUtils.getSecondsSince2010();
		// The label is rebuilt only when the whole-second clock changes, not on every frame.
		if (this.currentSeconds != secondsSince)
		{
			this.currentSeconds = secondsSince;
			if (this.endSeconds - this.currentSeconds < 0)
			{
				this.skipTime.text = "00:00:00";
			}
			else
			{
				DateTime dateTime = new DateTime((this.endSeconds - secondsSince) * 1000L * 10000L);
				this.skipTime.text = dateTime.ToString("H:mm:ss");
			}
		}
	}

	public void onSkip()
	{
		// close() clears GuiMissions.animating, so the paid branch sets it again before starting
		// the animation.
		this.close();
		int bananas = Singleton<ShopManager>.Instance.currentBananas();
		if (bananas >= this.bananasNeededToSkip)
		{
			GuiMissions.animating = true;
			Singleton<ShopManager>.Instance.substractBananas(this.bananasNeededToSkip);
			this.missionAnimator.SetTrigger("start");
		}
		else
		{
			// If the player taps yes, the next shop is set to MoreBananas and the shop items menu
			// opens.
			Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.YES_NO_POPUP, "txtNotEnoughBananasSkip", delegate()
			{
				Singleton<GuiController>.Instance.setNextShopType(GuiController.ShopType.MoreBananas);
				Singleton<GuiController>.Instance.goToNextMenu(GuiController.MenuType.ShopItems);
			}, null, null, false);
		}
	}

	public UILabel skipTime;

	public int bananasNeededToSkip;

	public int secondsToNextSkip = 86400;

	private int currentSeconds;

	private int endSeconds;

	private Animator missionAnimator;
}
