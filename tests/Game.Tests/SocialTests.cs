/*
 * Plays a returning player's game through host commands and checks the social features: sign-in
 * popups, screens recorded in PlayGameServices.shown, achievement reports in
 * PlayGameServices.reported, friend markers, and the cloud save merge. Friend scores come from a
 * text file written into the game's data folder. The cloud save is a Dictionary<int, int>
 * serialized with BinaryFormatter into the snapshot file. Merged writes that file and answers yes
 * to the sync question, and CloudSave reads it back. The tests rely on statics such as
 * BKSocialManager.Instance and ProfileManager, so they depend on TestGame clearing statics before
 * each build and on test parallelization being off.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Prime31;
using Xunit;
using static Game.Tests.TestGame;

#pragma warning disable SYSLIB0011

namespace Game.Tests
{
	/// <summary>Issue 9: sign-in, leaderboards, friend markers, achievements and the cloud save.</summary>
	public class SocialTests
	{
		/// <summary>
		/// Achievement id that appears in the report strings, which take the form "increment
		/// &lt;id&gt; &lt;steps&gt;".
		/// </summary>
		private const string Marathon = "achievement_marathon";

		[Fact]
		public void SignInIsSilentAtStartAndTheConnectingPopupClosesOnTheAnswer()
		{
			TestGame game = Play.Returning();
			// A 0.02 s wait catches the connecting popup before the sign-in answers, and the 0.5 s
			// wait that follows shows that the popup has closed again.
			Assert.Contains(Popup("ctConnectingToGooglePlay"), game.Run("wait 0.02"));
			Assert.DoesNotContain("popup:", game.Run("wait 0.5"));
			Assert.True(BKSocialManager.Instance.isAuthenticated());
		}

		[Fact]
		public void AfterACancelledSignInOnlyTheSignInButtonSignsIn()
		{
			TestGame game = Play.Returning();
			// The next sign-in attempt is cancelled. After the restart on the same data folder,
			// the start makes no new attempt: no popup appears and the player stays signed out
			// until the sign-in button is clicked.
			PlayGameServices.CancelNextSignInForTest();
			Assert.DoesNotContain("popup:", game.Run("wait 0.5"));
			game.Start();
			Assert.DoesNotContain("popup:", game.Run("wait 0.02", "wait 0.5"));
			Assert.False(BKSocialManager.Instance.isAuthenticated());
			game.Run("click onClickGoogleSignIcon", "wait 0.5");
			Assert.True(BKSocialManager.Instance.isAuthenticated());
		}

		[Fact]
		public void TheLeaderboardsButtonSignsInFirstThenShowsThem()
		{
			// Profile values are passed as name/value pairs. The first click only signs in, and
			// nothing shows until the second click.
			TestGame game = Play.Returning("avoidStartSignIn", 1);
			game.Run("wait 1", "click onClickGameCenter");
			Assert.Empty(PlayGameServices.shown);
			game.Run("wait 0.5", "click onClickGameCenter");
			Assert.Equal(new[] { "leaderboards" }, PlayGameServices.shown);
		}

		[Fact]
		public void FriendMarkersShowOtherPlayersDistancesAsTheRunnerNearsThem()
		{
			TestGame game = Play.Returning();
			// Ana's score is close to the start, while Bo's and Player's lie too far ahead to
			// reach in a 5 s run.
			Friends(game, "Ana|20", "Bo|400", "Player|900");
			game.Run("wait 1", "click onClickPlay", "wait 5");
			string screen = game.Screen;
			Assert.Contains("label playerNameLabel: Ana", screen);
			Assert.DoesNotContain("Bo", screen);
			Assert.DoesNotContain("label playerNameLabel: Player", screen);
			FriendTabElement tab = BKSocialManager.Instance.friendScorePool.Single(t => t.gameObject.activeSelf);
			// The expected marker x comes from Ana's score times 46, minus the runner's x times
			// 100, scaled by 0.6 and compared to one decimal place. For example, a runner at x = 5
			// gives (920 - 500) * 0.6 = 252.
			Assert.Equal((20 * 46 - GameLogic.Instance.mainChar.getPosition().x * 100) * 0.6f, tab.transform.localPosition.x, 1);
			game.Run("wait 4");
			// After 4 more seconds, Ana's point at 920 lies more than 300 left of the camera's
			// left edge times 100, and her marker is gone.
			Assert.True(20 * 46 < BKCamera.Instance.cameraLeft * 100 - 300);
			Assert.DoesNotContain("Ana", game.Screen);
		}

		[Fact]
		public void NoFriendMarkersWhileTheOptionIsOff()
		{
			// With the profile value tutorialEnabled at 2, no marker appears, even though Ana's
			// score would be reached within the wait.
			TestGame game = Play.Returning("tutorialEnabled", 2);
			Friends(game, "Ana|20");
			game.Run("wait 6");
			Assert.DoesNotContain("Ana", game.Screen);
		}

		private static void Friends(TestGame game, params string[] scores)
		{
			// Each line is prefixed with the distance leaderboard id and a "|" separator.
			File.WriteAllLines(Path.Combine(game.DataDir, "gpg_scores.txt"), scores.Select(s => BKSocialManager.DISTANCE_LEADERBOARD + "|" + s));
		}

		[Fact]
		public void TheStatsButtonShowsAchievementsAndPlayingUnlocksThem()
		{
			// Starting distanceTotal at 24995 means a short run crosses 25000. Since steps equal
			// distance / 500, that gives the "increment ... 50" checked below.
			TestGame game = Play.Returning("simpleBoostUtil", 1, "distanceTotal", 24995);
			game.Run("wait 1", "click onClickStats", "wait 0.5", "click onClickAchievements");
			Assert.Equal(new[] { "achievements" }, PlayGameServices.shown);
			game.Run("key escape", "wait 0.5", "click onClickPlay", "wait 3", "click buttonCheetah1", "wait 1");
			GameLogic.Instance.mainChar.caughtByWave();
			game.Run("wait 0.5", "key escape", "wait 1");
			Assert.Contains("unlock achievement_booster", PlayGameServices.reported);
			Assert.Contains("increment " + Marathon + " 50", PlayGameServices.reported);
			// After a restart, the same booster use reports nothing new, while the metadata still
			// shows the booster as unlocked.
			game.Start();
			game.Run("wait 1", "click onClickPlay", "wait 3", "click buttonCheetah1", "wait 1");
			Assert.Empty(PlayGameServices.reported);
			Assert.Equal(GPGAchievementState.Unlocked, PlayGameServices.getAllAchievementMetadata().Single(a => a.achievementId == "achievement_booster").state);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void BananaBeatsGorillaOnlyWhenTheWaveEndsTheRun(bool wave)
		{
			TestGame game = Play.Returning();
			game.Run("wait 1", "click onClickPlay", "wait 3");
			if (wave)
				GameLogic.Instance.mainChar.caughtByWave();
			else
				GameLogic.Instance.mainChar.bittenByCrocodile();
			game.Run("wait 0.5");
			// The unlock is reported for a wave death only. A crocodile bite reports nothing.
			Assert.Equal(wave, PlayGameServices.reported.Contains("unlock achievement_banana_beats_gorilla"));
		}

		[Theory]
		[InlineData(12500, 25)]
		[InlineData(50000, 100)]
		public void AchievementsReportTheirPercentageAndCompleteOnce(int distance, int steps)
		{
			TestGame game = Play.Returning();
			game.Run("wait 1");
			ProfileManager.addData(ProfileData.distanceTotal, distance);
			// Steps are the distance over 500: 12500 gives 25 and 50000 gives 100.
			Assert.Equal(new[] { "increment " + Marathon + " " + steps }, PlayGameServices.reported);
			ProfileManager.addData(ProfileData.distanceTotal, 50000);
			ProfileManager.addData(ProfileData.distanceTotal, 1);
			// Starting at 25 steps, the add of 50000 reports once more (the completion), making 2
			// reports. Starting at 100, the achievement is already complete, so neither later add
			// reports anything and the count stays at 1.
			Assert.Equal(steps < 100 ? 2 : 1, PlayGameServices.reported.Count);
			Assert.Equal(GPGAchievementState.Unlocked, PlayGameServices.getAllAchievementMetadata().Single(a => a.achievementId == Marathon).state);
		}

		[Fact]
		public void TurningCloudOnFillsAnEmptyCloudSaveWhichAnotherDeviceMergesAfterTheQuestion()
		{
			TestGame first = Play.Returning("cloudEnabled", 1, "bananaTotal", 900, "bananaCurrent", 700, "bestDistance", 321);
			// Toggling cloud writes the local profile into the empty snapshot.
			first.Run("wait 1", "click onClickOptions", "wait 0.5", "click _toggleCloud", "wait 0.5");
			Assert.Equal(700, CloudSave(first)[(int)ProfileData.bananaCurrent]);
			CloudManager.Instance.resetCloudData();
			// After the cloud data is reset, toggling off and on again fills the snapshot again.
			first.Run("click _toggleCloud", "click _toggleCloud", "wait 0.5");
			Assert.Equal(700, CloudSave(first)[(int)ProfileData.bananaCurrent]);

			TestGame second = Play.Returning("bananaTotal", 100, "bananaCurrent", 50, "timesPlayed", 40);
			// Copying the first game's snapshot into the second game's folder stands for another
			// device holding that cloud save.
			File.Copy(SnapshotPath(first), SnapshotPath(second));
			Assert.Contains(Popup("icloud_sync_alert"), second.Run("wait 1"));
			// The merge takes the cloud wallet (cloud total 900 against local 100), so 700 bananas
			// show, the higher bestDistance of 321, and the local timesPlayed of 40.
			Assert.Contains("label BananaCounter: 700", second.Run("click YesButton"));
			// playerprefs.txt holds one key=value line per pref, and integer values carry an "i:"
			// prefix.
			Dictionary<string, string> saved = File.ReadAllLines(Path.Combine(second.DataDir, "playerprefs.txt")).Select(l => l.Split('=')).ToDictionary(f => f[0], f => f[1]);
			Assert.Equal(new[] { "i:700", "i:321", "i:40" }, new[] { saved["bananaCurrent"], saved["bestDistance"], saved["timesPlayed"] });
			// The merged profile is written back to the cloud save.
			Assert.Equal(40, CloudSave(second)[(int)ProfileData.timesPlayed]);
		}

		[Theory]
		[InlineData(1, 2)]
		[InlineData(2, 1)]
		public void BestsStatsAndMissionStatusesKeepTheHigherSide(int local, int cloud)
		{
			// Each row puts the value 2 on one side and 1 on the other. Whichever side holds the
			// 2, all four values end at 2.
			TestGame game = Merged(new object[] { ProfileData.bestDistance, cloud, ProfileData.distanceTotal, cloud, ProfileData.bestScore, cloud, Missions.FlowerJumpsA, cloud },
				"bestDistance", local, "distanceTotal", local, "bestScore", local, "FlowerJumpsA", local);
			int mission = (int)Enumerable.Range(0, MissionManager.getMissionsCount()).Select(MissionManager.getMission).Single(m => m._missionIndex == Missions.FlowerJumpsA)._status;
			Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { ProfileManager.getData(ProfileData.bestDistance), ProfileManager.getData(ProfileData.distanceTotal), ProfileManager.getData(ProfileData.bestScore), mission });
		}

		[Theory]
		[InlineData(600, 100, 500, true)]
		[InlineData(400, 100, 500, false)]
		[InlineData(500, 100, 500, true)]
		[InlineData(500, 400, 500, false)]
		[InlineData(500, 400, -1, true)]
		public void TheWalletAndTheItemsComeTogetherFromOneSide(int localTotal, int localCurrent, int cloudTotal, bool localWins)
		{
			// The cloud side holds 300 current bananas, one hat1 and magnetPowerup 3. A cloudTotal
			// of -1 leaves bananaTotal out of the cloud save.
			List<object> cloud = new List<object> { ProfileData.bananaCurrent, 300, ProfileData.hat1, 1, ProfileData.magnetPowerup, 3 };
			if (cloudTotal >= 0)
				cloud.AddRange(new object[] { ProfileData.bananaTotal, cloudTotal });
			Merged(cloud.ToArray(), "bananaTotal", localTotal, "bananaCurrent", localCurrent);
			// Wallet and items follow the same side. When the local side wins, hat1 and
			// magnetPowerup stay at their local 0. In these rows, equal totals go to the side with
			// fewer current bananas: 100 against 300 goes local, and 400 against 300 goes to the
			// cloud.
			int[] expected = localWins ? new[] { localCurrent, 0, 0 } : new[] { 300, 1, 3 };
			Assert.Equal(expected, new[] { ProfileData.bananaCurrent, ProfileData.hat1, ProfileData.magnetPowerup }.Select(ProfileManager.getData));
		}

		[Fact]
		public void ConfigFlagsComeFromTheCloudOnlyAtTheFirstSync()
		{
			// The first sync takes caveShowMsg = 1 from the cloud. A later local 0 saved with
			// saveData(true) stays 0 and is written to the cloud as well.
			TestGame game = Merged(new object[] { ProfileData.caveShowMsg, 1 }, "caveShowMsg", 0);
			Assert.Equal(1, ProfileManager.getData(ProfileData.caveShowMsg));
			ProfileManager.setData(ProfileData.caveShowMsg, 0);
			ProfileManager.saveData(true);
			Assert.Equal(0, ProfileManager.getData(ProfileData.caveShowMsg));
			Assert.Equal(0, CloudSave(game)[(int)ProfileData.caveShowMsg]);
		}

		/// <summary>A returning player with this profile whose cloud save holds these keys, after saying yes to the sync.</summary>
		private static TestGame Merged(object[] cloud, params object[] local)
		{
			TestGame game = Play.Returning(local);
			Dictionary<int, int> save = new Dictionary<int, int>();
			for (int i = 0; i < cloud.Length; i += 2)
				save[(int)cloud[i] + (cloud[i] is Missions ? 1000 : 0)] = (int)cloud[i + 1];
			using (FileStream file = File.Create(SnapshotPath(game)))
				new BinaryFormatter().Serialize(file, save);
			// The sync question appears within a second of the start.
			Assert.Contains(Popup("icloud_sync_alert"), game.Run("wait 1"));
			game.Run("click YesButton");
			return game;
		}

		private static string SnapshotPath(TestGame game)
		{
			return Path.Combine(game.DataDir, "gpg_snapshot_BKSave.bin");
		}

		private static Dictionary<int, int> CloudSave(TestGame game)
		{
			using (FileStream file = File.OpenRead(SnapshotPath(game)))
				return (Dictionary<int, int>)new BinaryFormatter().Deserialize(file);
		}
	}
}
