/*
 * Checks the game's outside services through the profile and the screen. It covers interstitials
 * and the black cover over the game, score-screen promos and their cool-downs, video rewards of
 * bananas, hearts and mission skips, cross promotion, music and sound mutes, analytics to Google
 * Analytics and Flurry, and reminder notifications. Play is the shared helper. It writes a
 * returning player's playerprefs file and starts a game on it, counts frames in which a
 * BlackBackground object exists, plays a run to the score screen, and names the music sources
 * playing. Tests set up the profile through Returning's key/value pairs or through ProfileManager
 * before acting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Issue 8: interstitials, rewarded videos, more games, music and sound, analytics, notifications.</summary>
	public class ServicesTests
	{
		[Theory]
		[InlineData(1, 0, "start 4 8")]
		[InlineData(0, 0, "4 8")]
		[InlineData(3, 1, "")]
		public void InterstitialsCoverTheGameAtStartUpAndEveryFourthGameOver(int timesPlayed, int removeAds, string expected)
		{
			// timesPlayed and removeAdsItem override Returning's defaults. With removeAdsItem at
			// 1, no interstitial is expected at all.
			TestGame game = Play.Returning("timesPlayed", timesPlayed, "removeAdsItem", removeAds);
			List<string> shown = new List<string>();
			// The first 60 frames show whether a start-up interstitial covered the game. The cases
			// expect one only when timesPlayed is 1.
			if (Play.CoveredFrames(game, 60) > 0)
				shown.Add("start");
			// Each pass fetches and shows a game-over ad and watches 8 frames. The expected "4 8"
			// means only every fourth game over is covered.
			for (int gameOver = 1; gameOver <= 8; gameOver++)
			{
				BKAdManager.Instance.gameOverAdFetch();
				BKAdManager.Instance.showGameOverAd();
				if (Play.CoveredFrames(game, 8) > 0)
					shown.Add(gameOver.ToString());
			}
			Assert.Equal(expected, string.Join(" ", shown));
			// After all of this, nothing may still cover the game or leave it paused.
			Assert.False(Play.Covered(game));
			Assert.False(GameLogic.Instance.isPaused());
		}

		[Fact]
		public void TheScoreScreenPromoVideoPays250Bananas()
		{
			TestGame game = Play.Returning();
			Play.ToScoreScreen(game);
			Assert.Contains("label promoTitle: " + Localization.Get("title_freeBananas"), game.Screen);
			// The expected counter is worked out before clicking, from the current bananas plus
			// the 250 reward.
			int bananas = ProfileManager.getData(ProfileData.bananaCurrent) + 250;
			string screen = game.Run("click onClickPromo", "click TextYesButton", "wait 0.5");
			Assert.Contains("popup: " + Localization.Get("msgCongratulationsVideoAdBananas"), screen);
			Assert.Contains("label BananaCounter: " + bananas, screen);
			// Once the reward is paid, the promo button is gone from the score screen.
			Assert.DoesNotContain("button onClickPromo", screen);
		}

		[Theory]
		[InlineData(false, "BBBBB-----HHHHH-----RRRRR-----B")]
		[InlineData(true, "BBBBB-----HHHHH-----BBBBB-----H")]
		public void ScorePromosTakeTurnsWithFiveRunCoolDowns(bool adsRemoved, string expected)
		{
			TestGame game = Play.Returning("removeAdsItem", adsRemoved ? 1 : 0);
			game.Run("wait 1");
			// The score screen component is found under the GUI, so its promotion can be switched
			// many times without playing runs.
			GuiScoreScreen score = game.Scene.Gui.transform.Find("ScoreScreen").GetComponent<GuiScoreScreen>();
			string seen = "";
			for (int run = 0; run < expected.Length; run++)
			{
				// Each pass counts one more play, asks BKAdManager whether promos show, and
				// records the first visible promo by the first letter of its name, or "-" if none.
				// A promo counts only if both it and its parent are active.
				ProfileManager.addData(ProfileData.timesPlayed, 1);
				score.setPromotionActive(BKAdManager.Instance.showPromos());
				GameObject promo = BKAdManager.Instance.promos.FirstOrDefault(p => p.activeSelf && p.transform.parent.gameObject.activeSelf);
				seen += promo == null ? "-" : promo.name.Substring(0, 1);
			}
			// The cases expect five runs of one promo, then five with none, in turn. With ads
			// removed, the R promo never appears, and B and H alternate.
			Assert.Equal(expected, seen);
		}

		[Theory]
		[InlineData(23, false)]
		[InlineData(24, true)]
		public void ALockedPromoComesBackAfterADay(int hoursAgo, bool shown)
		{
			TestGame game = Play.Returning("timesPlayed", 10);
			game.Run("wait 1");
			ProfileManager.setData(ProfileData.promoUnlockRun, 13);
			// The lock time is kept in hours since 1601. A promo locked 23 hours ago stays hidden,
			// and one locked 24 hours ago shows again.
			ProfileManager.setData(ProfileData.promoLockedHour, BKUtils.getHoursSince1601() - hoursAgo);
			Assert.Equal(shown, BKAdManager.Instance.showPromos());
		}

		[Fact]
		public void AMissionSkipNeedsTheVideoWatchedToTheEnd()
		{
			TestGame game = Play.Returning();
			game.Run("wait 1", "click onClickMissions", "wait 1");
			string mission = MissionManager.getCurrentMissions(false)[0]._missionIndex.ToString();
			// Skipping the next video means it is not watched to the end. The mission must stay,
			// no skip time may be stored, and a failed-video popup appears.
			Heyzap.HZIncentivizedAd.SkipNextVideoForTest();
			string screen = game.Run("click skipButton1", "click YesButton", "wait 1");
			Assert.Equal(mission, MissionManager.getCurrentMissions(false)[0]._missionIndex.ToString());
			Assert.False(ProfileManager.getData(ProfileData.missionSkipedDateSeconds) > 0);
			Assert.Contains("popup: " + Localization.Get("msgFailedToLoadVideoAd"), screen);
			Assert.False(Play.Covered(game));
		}

		[Fact]
		public void TheMoreHeartsScreensVideoHeartRevivesTheRunOnceAndTheOfferIsGoneAfter()
		{
			// With goldenHeartUsed at 5, the revive button leads to the NoGoldenHearts menu, as
			// asserted below.
			TestGame game = Play.Returning("goldenHeartUsed", 5);
			game.Run("wait 1", "click onClickPlay", "wait 3");
			GameLogic.Instance.mainChar.caughtByWave();
			game.Run("wait 0.5", "click onClickRevive", "wait 0.5");
			Assert.Equal(GuiController.MenuType.NoGoldenHearts, game.Menu);
			string screen = game.Run("click onClickFreeHearts", "click TextYesButton", "wait 0.5");
			Assert.Contains("popup: " + Localization.Get("msgCongratulationsVideoAdHearts"), screen);
			game.Run("click ContinueButton", "wait 3");
			Assert.True(GameLogic.Instance.mainChar.isAlive());
			Assert.Equal(GuiController.MenuType.Hud, game.Menu);
			// Zero hearts after the revive shows that the video heart was spent on it.
			Assert.Equal(0, ShopManager.Instance.currentHearts());
			// A second death checks that the free-hearts offer does not come back.
			GameLogic.Instance.mainChar.caughtByWave();
			screen = game.Run("wait 0.5", "click onClickRevive", "wait 0.5");
			Assert.Equal(GuiController.MenuType.NoGoldenHearts, game.Menu);
			Assert.DoesNotContain("button onClickFreeHearts", screen);
		}

		[Theory]
		[InlineData(BKAdManager.PromoType.BANANA_VIDEO, "videoPromoBananaLastDate")]
		[InlineData(BKAdManager.PromoType.HEART_VIDEO, "usedVideoPromoHeart")]
		public void TheScoreScreensVideoPromosWaitUntilTheyMayPayAgain(BKAdManager.PromoType promo, string paid)
		{
			// Besides the chosen promo index, each case marks its video as recently paid: a used
			// flag for the heart video, or a banana video date one hour ago.
			TestGame game = Play.Returning("currentPromoIndex", (int)promo, "showVideoAdFirstTime", 1, paid, promo == BKAdManager.PromoType.HEART_VIDEO ? 1 : BKUtils.getHoursSince1601() - 1);
			Play.ToScoreScreen(game);
			Assert.DoesNotContain("button onClickPromo", game.Screen);
		}

		[Fact]
		public void MoreGamesCoversTheGameWhileTheCrossPromotionShows()
		{
			TestGame game = Play.Returning();
			game.Run("wait 1", "click onClickOptions", "wait 0.5", "click onClickMoreGames");
			Assert.True(Play.Covered(game));
			// Five frames let the cross promotion finish, after which the cover must be gone.
			Play.CoveredFrames(game, 5);
			Assert.False(Play.Covered(game));
		}

		[Fact]
		public void MusicFollowsTheGameFromMenuToRunToDeath()
		{
			TestGame game = Play.Returning();
			game.Run("wait 1");
			// Music joins the names of all playing sources, so each equality also fails if a
			// second source plays at the same time.
			Assert.Equal("menuLoop", Play.Music());
			game.Run("click onClickPlay", "wait 0.5");
			Assert.Equal("startSound", Play.Music());
			game.Run("wait 3");
			Assert.Equal("mainLoop", Play.Music());
			GameLogic.Instance.mainChar.caughtByWave();
			Assert.Equal("deathSound", Play.Music());
			game.Run("wait 0.5", "key escape", "wait 0.5");
			Assert.Equal("menuLoop", Play.Music());
		}

		[Fact]
		public void MutesFromOptionsHoldAcrossStarts()
		{
			TestGame game = Play.Returning();
			game.Run("wait 1", "click onClickOptions", "wait 0.5");
			// AndroidNativeAudio ids are 1-based indexes into loaded, hence id - 1. Opening
			// Options must have played the button sound.
			Assert.Contains(AndroidNativeAudio.plays, id => AndroidNativeAudio.loaded[id - 1] == "FastSounds/GUI - 4.- boton - 2 v1.wav");
			game.Run("click _toggleMusic", "click _toggleSound");
			// After both toggles and a restart, no music source plays, and opening Options plays
			// no sound, so the mutes were saved.
			game.Start();
			game.Run("wait 1", "click onClickOptions", "wait 0.5");
			Assert.Equal("", Play.Music());
			Assert.Empty(AndroidNativeAudio.plays);
		}

		[Fact]
		public void ScreensAndEventsReachBothAnalytics()
		{
			// Flurry events show up on standard error, so it is redirected into a StringWriter and
			// restored in finally even if the game throws.
			StringWriter log = new StringWriter();
			TextWriter stderr = Console.Error;
			Console.SetError(log);
			try
			{
				TestGame game = Play.Returning();
				game.Run("wait 1", "click onClickPlay", "wait 0.5");
			}
			finally
			{
				Console.SetError(stderr);
			}
			GoogleAnalyticsV4 ga = AnalyticsManager.instance.googleAnalytics;
			Assert.True(ga.sessionStarted);
			Assert.Contains(ga.hits, h => h["hit"] == "screen" && h["screen"] == "Main Menu");
			Assert.Contains(ga.hits, h => h["hit"] == "event" && h["label"] == "109_Finish_Loading");
			Assert.Contains(ga.hits, h => h["hit"] == "event" && h["label"] == "400_Play");
			Assert.Contains("Flurry: " + FlurryUtil.Event.id109_Finish_Loading, log.ToString());
			Assert.Contains("Flurry: " + FlurryUtil.Event.id400_Play, log.ToString());
		}

		[Fact]
		public void AcceptingRemindersAtTheFirstStartSchedulesThree()
		{
			TestGame game = new TestGame();
			game.Run("wait 2", "click YesButton");
			IList<ScheduledNotification> reminders = LocalNotificationService.scheduled;
			// Ids 1 to 3 are due in one, two and four days, at 86400 s a day.
			Assert.Equal(new[] { 86400, 172800, 345600 }, reminders.OrderBy(n => n.id).Select(n => n.secondsFromNow));
			// The texts are compared sorted, so any note may go to any id.
			Assert.Equal(new[] { "push_note_1", "push_note_2", "push_note_3" }.Select(Localization.Get).OrderBy(t => t), reminders.Select(n => n.text).OrderBy(t => t));
			HashSet<string> firsts = new HashSet<string>();
			// The game is re-initialised six times and the text of id 1 is collected each time. At
			// least two distinct texts are expected, so the first reminder's text varies between
			// initialisations.
			for (int i = 0; i < 6; i++)
			{
				firsts.Add(reminders.Single(n => n.id == 1).text);
				BKNotificationManager.initManager();
			}
			Assert.True(firsts.Count > 1);
		}
	}

	/// <summary>Scenes and looks shared by the services and social tests.</summary>
	internal static class Play
	{
		/// <summary>A returning player (tutorial done, reminders answered, one run played), with these profile values.</summary>
		public static TestGame Returning(params object[] values)
		{
			// The defaults describe a returning player. Pairs from values then override them by
			// key, so values must alternate a string key and its value, or the cast or index
			// throws.
			Dictionary<string, object> prefs = new Dictionary<string, object> { { "tutorialEnabled", 1 }, { "notificationsOn", 1 }, { "timesPlayed", 1 } };
			for (int i = 0; i < values.Length; i += 2)
				prefs[(string)values[i]] = values[i + 1];
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Each pref is written as key=i:value, one per line.
			File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), prefs.Select(p => p.Key + "=i:" + p.Value));
			return new TestGame(dir);
		}

		public static bool Covered(TestGame game)
		{
			// Covered means an object named BlackBackground currently exists.
			return game.Device.Find("BlackBackground") != null;
		}

		/// <summary>Runs the frames and counts those in which the black screen covered the game.</summary>
		public static int CoveredFrames(TestGame game, int frames)
		{
			int covered = 0;
			for (int i = 0; i < frames; i++)
			{
				game.Device.Frames(1);
				covered += Covered(game) ? 1 : 0;
			}
			return covered;
		}

		/// <summary>A short run that the banana wave ends, declining the revive, on to the score screen.</summary>
		public static void ToScoreScreen(TestGame game)
		{
			// The wave catches the runner after 3 s. Escape declines the revive, and 6.5 s lets
			// game over finish before continueButton is pressed.
			game.Run("wait 1", "click onClickPlay", "wait 3");
			GameLogic.Instance.mainChar.caughtByWave();
			game.Run("wait 0.5", "key escape", "wait 6.5", "click continueButton", "wait 0.5");
			Assert.Equal(GuiController.MenuType.ScoreScreen, game.Menu);
		}

		/// <summary>The music sources playing, by name.</summary>
		public static string Music()
		{
			MusicManager music = MusicManager.Instance;
			// Only these four sources are checked. The names of those playing are joined by
			// spaces, giving an empty string when none plays.
			AudioSource[] sources = { music.menuLoop, music.mainLoop, music.startSound, music.deathSound };
			return string.Join(" ", sources.Where(s => s.isPlaying).Select(s => s.clip.name));
		}
	}
}
