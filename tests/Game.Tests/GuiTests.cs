/*
 * Drives the game's screens through TestGame's text commands ("click", "wait", "key", "focus") and
 * checks three things: the screen text those commands return, the current menu, and the profile
 * data the game keeps. Most tests start from Started() and set up profile values directly through
 * ProfileManager before the first command. One test instead uses a fresh TestGame, so the
 * boot-time popups are still pending. Assertions match screen lines such as "label name: value\n"
 * and "button name", so they depend on that exact format and on the order in which parts are
 * listed. Several tests call game.Start() again and then read ProfileManager, to check what
 * outlived the session.
 */
using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;
using Menu = GuiController.MenuType;

namespace Game.Tests
{
	/// <summary>The screens (issue 7): one test a job, then the rules they rest on.</summary>
	public class GuiTests
	{
		/// <summary>
		/// Writes the count into the profile slot with the same number as the shop item, so this
		/// relies on ShopManager.Items and ProfileData sharing values for the items used here.
		/// </summary>
		private static void Own(ShopManager.Items item, int count)
		{
			ProfileManager.setData((ProfileData)(int)item, count);
		}

		/// <summary>
		/// Ends the run the way the wave does in play, without waiting for the game to bring that
		/// about.
		/// </summary>
		private static void Die()
		{
			GameLogic.Instance.mainChar.caughtByWave();
		}

		/// <summary>
		/// Follows a slash path from the GUI root and reports activeSelf, which ignores the
		/// parents' state; a name that is not found makes Find give null, and reading .gameObject
		/// from it then throws.
		/// </summary>
		private static bool Part(TestGame game, string name)
		{
			return game.Scene.Gui.transform.Find(name).gameObject.activeSelf;
		}

		[Fact]
		public void MainMenuOpensItsScreensAndLinksAndCountsAffordableItems()
		{
			TestGame game = Started();
			// The link and leaderboard clicks are not separate menus, so the screen Run returns is
			// still the main menu, and its counter must equal the shop's own count.
			string screen = game.Run("click onClickToggleMenu", "click onClickFacebook", "click onClickTwitter", "click onClickGameCenter");
			Assert.Contains("label _shopCounter: " + ShopManager.Instance.getAllItemsAvailableCount() + "\n", screen);
			Assert.Contains(Application.openedURLs, u => u.Contains("facebook.com"));
			Assert.Contains(Application.openedURLs, u => u.Contains("twitter.com"));
			Assert.Contains("leaderboards", PlayGameServices.shown);
			int before = ShopManager.Instance.getAllItemsAvailableCount();
			// A large banana grant must raise the affordable count, and toggling the menu twice
			// redraws the counter with the new value.
			ShopManager.Instance.addBananas(100000);
			screen = game.Run("click onClickToggleMenu", "click onClickToggleMenu");
			Assert.True(ShopManager.Instance.getAllItemsAvailableCount() > before);
			Assert.Contains("label _shopCounter: " + ShopManager.Instance.getAllItemsAvailableCount() + "\n", screen);

			// Each main-menu button opens its own menu, and onClickBack must bring the main menu
			// back before the next pair is tried.
			foreach (var (button, menu) in new[] { ("onClickShop", Menu.Shop), ("onClickMissions", Menu.Missions), ("onClickStats", Menu.Stats), ("onClickOptions", Menu.Options) })
			{
				game.Run("click " + button);
				Assert.Equal(menu, game.Menu);
				game.Run("click onClickBack");
				Assert.Equal(Menu.MainMenu, game.Menu);
			}
			// One second lets the switch to the HUD finish, and the run then sits waiting for its
			// start.
			game.Run("click onClickPlay", "wait 1");
			Assert.Equal(Menu.Hud, game.Menu);
			Assert.True(GameLogic.Instance.isWaitingForStart());
		}

		[Fact]
		public void HudShowsTheRunsCountersPowersBoostsAndFreeHeart()
		{
			TestGame game = Started();
			// Two boosts, one full power bar and one heart are owned before the run, so the HUD
			// has something to show for each.
			Own(ShopManager.Items.SimpleBoost, 2);
			Own(ShopManager.Items.FullPowerBar, 1);
			Own(ShopManager.Items.OneUp, 1);
			game.Run("click onClickPlay");
			// Waits up to 8 for the first banana, so the counters below are compared against
			// nonzero run values.
			WaitFor(game, () => GameStats.getBananas() > 0, 8);
			string screen = game.Screen;
			GuiHud hud = game.Scene.Gui.GetComponentInChildren<GuiHud>();
			Assert.Contains("label metersCounter: " + GameStats.getMeters() + "m\n", screen);
			Assert.Contains("label bananaCounter: " + GameStats.getBananas() + "\n", screen);
			Assert.Contains("label scoreLabel: " + GameStats.getScore() + "\n", screen);
			Assert.Contains("label multiplierLabel: x" + RewardManager.Instance.getMultiplier() + "\n", screen);
			// Two owned boosts show as one button with the count 2, not as two buttons.
			Assert.Contains("button buttonCheetah1\nlabel cheetah1Number: 2\n", screen);
			Assert.DoesNotContain("buttonCheetah2", screen);
			// An owned full power bar fills the tackle bar at the start of the run and is used up
			// by it, which leaves its level at 0.
			Assert.Equal(1f, hud.tackleProgressBar.value);
			Assert.True(hud.tackleReady.activeSelf);
			Assert.Equal(0, ShopManager.Instance.getItemLevel(ShopManager.Items.FullPowerBar));

			PowerupManager.Instance.activateMagnet();
			game.Run("wait 0.1");
			Assert.True(hud.magnetIcon.gameObject.activeSelf);
			// One click removes the boost button even though two were owned, and the stat records
			// a single use.
			screen = game.Run("click buttonCheetah1");
			Assert.DoesNotContain("buttonCheetah1", screen);
			Assert.Equal(1, GameStats.getValue(Stats.USED_SIMPLE_BOOST));

			Die();
			screen = game.Run("wait 0.1");
			// After the death, the owned heart is offered with a count of 1.
			Assert.Contains("button buttonHeart\nlabel heartNumber: 1\n", screen);
		}

		[Fact]
		public void PauseShowsMissionsAndBestThenResumesAfterItsCountdownRestartsOrLeaves()
		{
			TestGame game = Started();
			// The pause screen's pauseBestDistance label is expected to show the stored bestScore
			// value of 321.
			ProfileManager.setData(ProfileData.bestScore, 321);
			// Three seconds of running make sure some meters are covered before the pause.
			string screen = game.Run("click onClickPlay", "wait 3", "click pauseButton");
			Assert.Equal(Menu.Pause, game.Menu);
			Assert.Contains(Localization.Get(MissionManager.getCurrentMissions(false)[0]._titleTextKey) + "\n", screen);
			Assert.Contains("label pauseBestDistance: 321\n", screen);
			int meters = GameStats.getMeters();
			Assert.True(meters > 0);
			// Resuming starts a countdown: 1.8 s after the click the game is still paused and the
			// meters are frozen, and by 2.0 s the HUD is back.
			game.Run("wait 1", "click onClickResume", "wait 1.8");
			Assert.Equal(Menu.Pause, game.Menu);
			Assert.Equal(meters, GameStats.getMeters());
			game.Run("wait 0.2");
			Assert.Equal(Menu.Hud, game.Menu);
			Assert.False(GameLogic.Instance.isPaused());

			// Restart begins a fresh run, so after 0.5 s the meters are below what the first run
			// had already reached.
			game.Run("wait 1", "click pauseButton", "click onClickRestart", "wait 0.5");
			Assert.Equal(Menu.Hud, game.Menu);
			Assert.True(GameStats.getMeters() < meters && !GameLogic.Instance.isPaused());
			game.Run("click pauseButton", "click onClickMainMenu");
			Assert.Equal(Menu.MainMenu, game.Menu);
			Assert.True(GameLogic.Instance.isOnMainMenu());
		}

		[Fact]
		public void DeathOffersTheHeartThenReviveThenMissionsAndTheScoreScreenThenHome()
		{
			TestGame game = Started();
			// Owning one heart makes the death offer it first, before the revive screen.
			Own(ShopManager.Items.OneUp, 1);
			game.Run("click onClickPlay", "wait 3");
			Die();
			// These values are captured at the moment of death; the score screen later must show
			// exactly them, so nothing may change after the death.
			int meters = GameStats.getMeters(), score = GameStats.getScore(), bananas = GameStats.getBananas();
			// The heart offer is still up 3.9 s after the death, and 0.2 s later the revive screen
			// has replaced it.
			Assert.Contains("button buttonHeart", game.Run("wait 3.9"));
			string screen = game.Run("wait 0.2");
			Assert.Equal(Menu.Revive, game.Menu);
			Assert.Contains("label countdown: 5", screen);
			Assert.Contains("label heartsNeeded: " + PowerupManager.Instance.getGolderHeartsNeeded() + "\n", screen);
			// The revive countdown starts at 5: it is still shown after 4.8 s and has moved on to
			// Missions after 5.1 s.
			game.Run("wait 4.8");
			Assert.Equal(Menu.Revive, game.Menu);
			game.Run("wait 0.3");
			Assert.Equal(Menu.Missions, game.Menu);

			WaitFor(game, () => Shown(game, "continueButton"), 20);
			screen = game.Run("click continueButton");
			Assert.Equal(Menu.ScoreScreen, game.Menu);
			Assert.Contains("label scoreLabel: " + score + "\nlabel distanceLabel: " + meters + "m\n", screen);
			Assert.Contains("label bananasLabel: " + bananas, screen);
			Assert.Contains("button _bananaButton", screen);
			// The leaderboard submission is written to gpg_scores.txt in DataDir as "leaderboard
			// id|player name|meters".
			string scores = File.ReadAllText(Path.Combine(game.DataDir, "gpg_scores.txt"));
			Assert.Contains(Constants.getRealServiceID(BKSocialManager.DISTANCE_LEADERBOARD) + "|" + PlayGameServices.getLocalPlayerInfo().name + "|" + meters, scores);
			game.Run("click onClickHome");
			Assert.Equal(Menu.MainMenu, game.Menu);
			Assert.True(GameLogic.Instance.isOnMainMenu());

			// After a restart, the profile holds one game played and this run's score, distance
			// and bananas as the bests and totals.
			game.Start();
			Assert.Equal(1, ProfileManager.getData(ProfileData.timesPlayed));
			Assert.Equal(score, ProfileManager.getData(ProfileData.bestScore));
			Assert.Equal(meters, ProfileManager.getData(ProfileData.bestDistance));
			Assert.Equal(bananas, ProfileManager.getData(ProfileData.bananaTotal));
		}

		[Fact]
		public void StatsScreenShowsLifetimeStatsAndOpensLeaderboards()
		{
			TestGame game = Started();
			// Lifetime stats are written directly, so the screen can be checked against known
			// numbers.
			ProfileManager.setData(ProfileData.distanceTotal, 1234);
			ProfileManager.setData(ProfileData.bestDistance, 456);
			ProfileManager.setData(ProfileData.timesPlayed, 7);
			string screen = game.Run("click onClickStats", "click onClickLeaderboard");
			Assert.Equal(Menu.Stats, game.Menu);
			// The labels must appear back to back in this order (total, best, then title) for the
			// distance entry.
			Assert.Contains("label valueTotalText: 1234\nlabel valueBestText: 456\nlabel titleText: " + Localization.Get("statDistance") + "\n", screen);
			Assert.Contains("label titleText: " + Localization.Get("statTimesPlayed") + "\nlabel valueText: 7\n", screen);
			Assert.Contains("leaderboards", PlayGameServices.shown);
			game.Run("click onClickBack");
			Assert.Equal(Menu.MainMenu, game.Menu);
		}

		[Fact]
		public void OptionsSwitchTutorialAndCloudAndOpenCredits()
		{
			// The game starts with the tutorial switched off, so each toggle's effect shows in
			// both the labels and the saved flags.
			TestGame game = Started((ProfileData.tutorialEnabled, 0));
			string screen = game.Run("click onClickOptions", "click _toggleTutorial", "click _toggleCloud");
			Assert.Contains("label _optionsCloudButton: " + Localization.Get("cloud_menu_button_off") + "\n", screen);
			Assert.Contains("label _optionsTutorialButton: " + Localization.Get("btnTutorialoffOptions") + "\n", screen);
			game.Run("click onClickCredits");
			Assert.Equal(Menu.Credits, game.Menu);
			// Escape steps back one level at a time: from Credits to Options, then to the main
			// menu.
			game.Run("key escape");
			Assert.Equal(Menu.Options, game.Menu);
			game.Run("key escape");
			Assert.Equal(Menu.MainMenu, game.Menu);

			// After a restart and a short wait, both flags read 1, which shows the two toggles
			// were saved.
			game.Start();
			game.Run("wait 0.1");
			Assert.Equal(new[] { 1, 1 }, new[] { ProfileData.tutorialEnabled, ProfileData.cloudEnabled }.Select(ProfileManager.getData));
		}

		[Fact]
		public void PopupsQueueAndCloseThroughTheirButtonsAndTheBackKey()
		{
			// A fresh game without Started(), so the boot popups (connecting first, then the
			// notification question) are still queued.
			TestGame game = new TestGame();
			string screen = game.Run("wait 0.02");
			Assert.Contains(Popup("ctConnectingToGooglePlay"), screen);
			Assert.DoesNotContain("button YesButton", screen);
			// Escape drops the connecting popup, and within 2 s the notification question follows
			// with its Yes and No buttons.
			screen = game.Run("key escape", "wait 2");
			Assert.Contains(Popup("notification_alert"), screen);
			Assert.Contains("button YesButton\nbutton NoButton\n", screen);
			// Escape closes the question as a refusal, so notificationsOn stays 0.
			Assert.DoesNotContain("popup:", game.Run("key escape"));
			Assert.Equal(0, ProfileManager.getData(ProfileData.notificationsOn));

			// With no popup left, escape on the main menu asks whether to quit; No only closes the
			// question, while Yes requests the quit.
			Assert.Contains(Popup("closeGameMessage"), game.Run("key escape"));
			Assert.DoesNotContain("popup:", game.Run("click NoButton"));
			Assert.False(Application.quitRequested);
			game.Run("key escape", "click YesButton");
			Assert.True(Application.quitRequested);
		}

		[Fact]
		public void MenuSwitchShowsOnlyTheSharedPartsTheNewMenuWants()
		{
			TestGame game = Started();
			string[] parts = { "BackButton", "GreenBackground", "InfoBar" };
			// The arguments give the expected activeSelf of BackButton, GreenBackground and
			// InfoBar, in that order.
			Action<bool, bool, bool> expect = (back, green, info) =>
				Assert.Equal(new[] { back, green, info }, parts.Select(p => Part(game, p)));
			// The main menu shows only the info bar; Stats and Credits show the back button and
			// background without it; Missions shows all three; the HUD shows none.
			expect(false, false, true);
			game.Run("click onClickStats");
			expect(true, true, false);
			game.Run("click onClickBack", "click onClickOptions", "click onClickCredits");
			expect(true, true, false);
			game.Run("click onClickBack", "click onClickBack");
			expect(false, false, true);
			game.Run("click onClickMissions");
			expect(true, true, true);
			game.Run("click onClickBack", "click onClickPlay");
			expect(false, false, false);
		}

		[Fact]
		public void AMenuWithoutTweensCallsItsFinishOnceAndAtOnce()
		{
			TestGame game = Started();
			GuiBase menu = game.Scene.Gui.transform.Find("MainMenu").GetComponent<GuiBase>();
			int calls = 0;
			// Starting tweens on a menu that has none must not leave it animating, and two frames
			// later the callback must have run exactly once, neither held back nor repeated.
			menu.playTweens(UITweener.MenuTweenType.Begin, () => calls++);
			Assert.False(menu.isAnimating());
			game.Device.Frames(2);
			Assert.Equal(1, calls);
		}

		[Fact]
		public void PopupQueueShowsOneAtATimeInOrderAndAForcedOneJumpsIn()
		{
			TestGame game = Started();
			PopupManager popups = PopupManager.Instance;
			int continued = 0, yes = 0, succeeded = 0;
			bool done = false;
			// Three popups are queued together; only the first shows, and each one appears only
			// after the one before it is closed.
			popups.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "ctNotConnected", null, null, () => continued++);
			popups.showPopup(PopupManager.PopupType.YES_NO_POPUP, "closeGameMessage", () => yes++);
			popups.showTextButtonPopup("msgVideoAdHeart", "btnYesVideoAd", "btnNoVideoAd");
			string screen = game.Run("wait 0.1");
			Assert.Contains(Popup("ctNotConnected"), screen);
			Assert.Contains("button ContinueButton", screen);
			Assert.Contains(Popup("closeGameMessage"), game.Run("click ContinueButton"));
			screen = game.Run("click YesButton");
			// Each button's callback ran exactly once by the time the third popup shows.
			Assert.Equal((1, 1), (continued, yes));
			Assert.Contains(Popup("msgVideoAdHeart"), screen);
			Assert.Contains("button TextYesButton\nlabel TextYesLabel: " + Localization.Get("btnYesVideoAd") + "\n", screen);

			// The trailing true shows this popup within 0.02 s over the text-button popup, and
			// closing it leaves no popup at all, so the one it displaced does not come back.
			popups.showPopup(PopupManager.PopupType.CONTINUE_POPUP, "msgFailedToLoadVideoAd", null, null, null, true);
			Assert.Contains(Popup("msgFailedToLoadVideoAd"), game.Run("wait 0.02"));
			Assert.DoesNotContain("popup:", game.Run("click ContinueButton", "wait 0.1"));

			// A popup given the () => done check stays open while the check is false, and closes
			// within 0.02 s once it turns true, calling the success callback once.
			popups.showPopup("ctConnectingToGooglePlay", null, () => done, null, () => succeeded++, null);
			Assert.Contains(Popup("ctConnectingToGooglePlay"), game.Run("wait 0.1"));
			done = true;
			Assert.DoesNotContain("popup:", game.Run("wait 0.02"));
			Assert.Equal(1, succeeded);
		}

		[Fact]
		public void BackKeyTakesTheFirstCaseThatApplies()
		{
			TestGame game = Started();
			bool done = false;
			game.Run("click onClickStats");
			PopupManager.Instance.showPopup("ctConnectingToGooglePlay", null, () => done, null, null, null);
			// Escape does not close a popup whose check has not passed; the Stats menu and the
			// popup are both still shown.
			Assert.StartsWith("menu: Stats\n" + Popup("ctConnectingToGooglePlay"), game.Run("key escape"));
			done = true;
			PopupManager.Instance.showPopup(PopupManager.PopupType.YES_NO_POPUP, "closeGameMessage");
			// Once done is set, escape closes the open popup and leaves the Stats menu where it
			// was.
			game.Run("wait 0.1", "key escape");
			Assert.Equal((false, Menu.Stats), (PopupManager.Instance.isPopupActive(), game.Menu));
			// While the black screen is up, escape changes nothing; once it is lifted, escape
			// leaves Stats for the main menu.
			GuiController.Instance.showBlackScreen(true);
			game.Run("key escape");
			Assert.Equal(Menu.Stats, game.Menu);
			GuiController.Instance.showBlackScreen(false);
			game.Run("key escape");
			Assert.Equal(Menu.MainMenu, game.Menu);

			// In a run, escape pauses; in the pause menu, escape resumes, and after the 2 s
			// countdown the HUD is back.
			game.Run("click onClickPlay", "wait 1", "key escape");
			Assert.Equal(Menu.Pause, game.Menu);
			game.Run("key escape", "wait 2");
			Assert.Equal(Menu.Hud, game.Menu);
			Die();
			// Shortly after a death, escape moves on to the missions screen.
			game.Run("wait 0.1", "key escape");
			Assert.Equal(Menu.Missions, game.Menu);
		}

		[Fact]
		public void FocusLossPausesARunAndHoldsThePauseThroughTheResumeCountdown()
		{
			TestGame game = Started();
			// Losing focus on the main menu neither pauses nor changes the menu.
			game.Run("focus off", "focus on");
			Assert.Equal(Menu.MainMenu, game.Menu);
			Assert.False(GameLogic.Instance.isPaused());

			// Losing focus during the resume countdown pauses again, so even 2 s later the game
			// stays in the pause menu.
			game.Run("click onClickPlay", "wait 1", "focus off", "focus on", "click onClickResume", "wait 1", "focus off", "focus on", "wait 2");
			Assert.Equal(Menu.Pause, game.Menu);
			Assert.True(GameLogic.Instance.isPaused());

			game.Run("click onClickResume", "wait 2");
			Die();
			// While focus is lost, the revive countdown is frozen, so the screen after 2 more
			// seconds is the same text.
			string countdown = game.Run("wait 1", "focus off");
			Assert.Equal(countdown, game.Run("wait 2"));
			// Only unfrozen time counts: 1 + 2 + 2.1 s is just past the 5 s countdown, so the
			// revive screen is still up after 3 s and gone after 5.1 s.
			game.Run("focus on", "wait 2");
			Assert.Equal(Menu.Revive, game.Menu);
			game.Run("wait 2.1");
			Assert.Equal(Menu.Missions, game.Menu);
		}
	}
}
