/*
 * Checks that profile data outlives a restart of the game. One test plays a run, ends it with the
 * wave, restarts, and finds its bananas, meters and play count again. The other writes a
 * playerprefs file in the old format, expects its values to be taken over, then saves a change and
 * restarts to show the old file is not read a second time. Both drive the game through
 * TestGame.Run command strings and read the rendered screen as label lines.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class ProfileTests
	{
		[Fact]
		public void ARunsProgressIsSavedAndShownAgainOnTheNextStart()
		{
			TestGame game = MissionTests.Player();
			game.Run("click onClickPlay", "wait 6");
			// Meters and bananas are read while the run is still live, so the screens after the
			// restart can be matched against exact numbers.
			int meters = GameStats.getMeters(), bananas = GameStats.getBananas();
			Assert.True(meters > 0 && bananas > 0);
			GameLogic.Instance.mainChar.caughtByWave();
			game.Run("wait 0.1", "click onClickBack", "wait 8", "click continueButton");
			Assert.Equal(GuiController.MenuType.ScoreScreen, game.Menu);
			// Start restarts on the same profile, so the counters checked below can only come from
			// what was saved.
			game.Start();
			Assert.Contains("label BananaCounter: " + bananas + "\n", game.Run("wait 1"));
			string screen = game.Run("click onClickStats");
			Assert.Contains("label valueTotalText: " + meters + "\n", screen);
			// The times-played value is matched together with its title label, which ties the 1 to
			// that row and not to some other valueText.
			Assert.Contains("label titleText: " + Localization.Get("statTimesPlayed") + "\nlabel valueText: 1\n", screen);
		}

		[Fact]
		public void TheOldVersionsSaveIsTakenOverOnTheFirstStartOnly()
		{
			// A fresh GUID directory under the temp path gives each run its own prefs file.
			string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Each line is key=s:JSON. The keys are built from OldDataIndex values, so they follow
			// the enum rather than fixed numbers.
			File.WriteAllLines(Path.Combine(dir, "playerprefs.txt"), new[]
			{
				"playerStats=s:{\"ps_" + (int)OldDataIndex.STAT_DISTANCE_TOTAL + "\":4200,\"ps_" + (int)OldDataIndex.STAT_BANANAS_TOTAL + "\":950}",
				"playerConfig=s:{\"pc_" + (int)OldDataIndex.CONFIG_TUTORIAL_DISABLED + "\":-1}",
				"achievements=s:{\"mi_" + (int)OldDataIndex.MISSION_COLLECT_BANANAS_A + "\":2}",
			});
			TestGame game = new TestGame(dir);
			string screen = game.Run("wait 1", "click onClickStats");
			Assert.Contains("label valueTotalText: 4200\n", screen);
			Assert.Contains("label valueTotalText: 950\n", screen);
			// A -1 in the old tutorial slot is expected to become TURNED_OFF.
			Assert.Equal((int)ProfileManager.Configuration.TURNED_OFF, ProfileManager.getData(ProfileData.tutorialEnabled));
			Assert.True(MissionTests.Find(Missions.CollectBananasA).isFinnished());
			// If the old file were read again on the next start, distance would fall back to 4200
			// instead of staying at 5000.
			ProfileManager.setData(ProfileData.distanceTotal, 5000);
			ProfileManager.saveData(false);
			game.Start();
			game.Run("wait 1");
			Assert.Equal(5000, ProfileManager.getData(ProfileData.distanceTotal));
		}
	}
}
