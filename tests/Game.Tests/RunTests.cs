/*
 * Drives runs from the Play button to game over through TestGame command strings. It checks the
 * countdown, input moves, HUD counters, each death type, revives, and the meter-to-distance ratio.
 * Running gives the profile the listed items, starts the game, presses Play and waits past the
 * countdown, and it fails at once if the run is not live. Runner reads the main character from
 * GameLogic. Label parses an integer label out of game.Screen, so the screen must be current when
 * it is called.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game.Tests.TestGame;
using Menu = GuiController.MenuType;

namespace Game.Tests
{
	/// <summary>The run from start to game over (issue 6): one test a job, then the rules they rest on.</summary>
	public class RunTests
	{
		internal static TestGame Running(params (ProfileData item, int count)[] items)
		{
			TestGame game = Started(items);
			// If 2.5 s is not enough for the countdown, the assertion fails here rather than
			// letting later steps act on a game that is still waiting.
			game.Run("click onClickPlay", "wait 2.5");
			Assert.True(GameLogic.Instance.isGameRunning());
			return game;
		}

		internal static MainCharacter Runner
		{
			get { return GameLogic.Instance.mainChar; }
		}

		private static int Label(TestGame game, string name)
		{
			// The regex takes the first run of digits after "label name: ". If the label is
			// absent, Groups[1].Value is empty and int.Parse throws a FormatException.
			return int.Parse(Regex.Match(game.Screen, "label " + name + @": (\d+)").Groups[1].Value);
		}

		[Fact]
		public void StartAsksForNotificationsOnceAndKeepsTheAnswer()
		{
			TestGame game = new TestGame();
			// NoButton declines the notifications prompt shown on a first start, so nothing is
			// scheduled.
			game.Run("wait 2", "click NoButton");
			Assert.Empty(LocalNotificationService.scheduled);
			game.Start();
			Assert.DoesNotContain("popup:", game.Run("wait 2"));
			Assert.Equal(Menu.MainMenu, game.Menu);
			// notificationsOn is 1 even after a No. That matches Play.Returning, which uses the
			// same value for a player who has answered the reminders question.
			Assert.Equal(1, ProfileManager.getData(ProfileData.notificationsOn));
		}

		[Fact]
		public void PlayCountsDownThenTheHudsMetersBananasAndScoreGrow()
		{
			TestGame game = Started();
			game.Run("click onClickPlay", "wait 1");
			// One second after Play the game is still waiting for start, and the runner has not
			// moved from x 0.
			Assert.True(GameLogic.Instance.isWaitingForStart());
			Assert.Equal(0f, Runner.getPosition().x);
			game.Run("wait 4");
			// After 5 s in all, meters must pass 10. The next second checks that meters and score
			// keep growing.
			int meters = Label(game, "metersCounter"), bananas = Label(game, "bananaCounter"), score = Label(game, "scoreLabel");
			Assert.True(meters > 10 && bananas > 0 && score > 0);
			game.Run("wait 1");
			Assert.True(Label(game, "metersCounter") > meters && Label(game, "scoreLabel") > score);
		}

		[Fact]
		public void TapHoldSwipeDownAndSwipeRightChangeTheRunnersMove()
		{
			TestGame game = Running((ProfileData.fullPowerBarUtil, 1));
			Assert.Contains("move=Jump", game.Run("tap"));
			game.Run("wait 1");
			// Holding the mouse down through 0.8 s of device time, instead of a tap command, is
			// what turns the jump into a glide. The release afterwards keeps the later taps and
			// swipes separate.
			Input.SetMouse(true, new Vector3(240, 160));
			game.Device.Wait(0.8f);
			Assert.Contains("move=Glide", game.Screen);
			Input.SetMouse(false, new Vector3(240, 160));
			game.Run("wait 1", "tap", "wait 0.1", "swipe down");
			Assert.Contains("y=-0.40", game.Screen);
			Assert.Contains("move=Tackle", game.Run("wait 1", "swipe right"));
		}

		/// <summary>A touch that moves 8% of the screen height before 0.2 s is a swipe, else a tap (a jump).</summary>
		[Theory]
		[InlineData(0.07f, 0f, "move=Jump")]
		[InlineData(0.09f, 0f, "move=Run")]
		[InlineData(0f, -0.09f, "move=Run")]
		public void ASwipeIsAMoveOfEightPercentOfTheScreenHeight(float right, float up, string move)
		{
			TestGame game = Running();
			// The touch lasts 0.1 s, under the 0.2 s limit. The offset is a fraction of
			// Screen.height: 0.07 sideways stays under 8% and is a tap (Jump), while 0.09 sideways
			// or 0.09 down is a swipe, so no jump occurs and the move stays Run.
			game.Device.Touch(0.1f, new Vector2(right, up) * Screen.height);
			Assert.Contains(move, game.Screen);
		}

		[Theory]
		[InlineData(MainCharacter.DeathType.Crash, ProfileData.deathsBySmashingObstacleTotal)]
		[InlineData(MainCharacter.DeathType.Water, ProfileData.waterTotal)]
		[InlineData(MainCharacter.DeathType.BananaBall, ProfileData.deathsByBananaBallTotal)]
		public void EachDeathEndsTheRunThroughGameOverAndCountsItsType(MainCharacter.DeathType death, ProfileData total)
		{
			TestGame game = Running();
			Vector3 at = Runner.transform.position;
			// Each death type is caused differently: an obstacle spawned one unit ahead for a
			// crash, the runner moved half a unit down for water, and the banana wave sped up for
			// the banana ball.
			if (death == MainCharacter.DeathType.Crash)
				PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, at + new Vector3(1f, 0, 0));
			else if (death == MainCharacter.DeathType.Water)
				Runner.transform.position = at + new Vector3(0, -0.5f, 0);
			else
				BananaWave.Instance.temporalVelocityAcceleration(50f);
			game.Run("wait 1");
			Assert.True(GameLogic.Instance.IsOnGameOver());
			Assert.Equal(death, Runner.deathType);
			// GameStats stores the death type as its enum integer.
			Assert.Equal((int)death, GameStats.getValue(Stats.DEATH_TYPE));
			Assert.Equal(Menu.Revive, game.Menu);
			// With the Revive menu left unanswered for 6 s, the game moves on to Missions, and the
			// matching per-type total has counted this one death.
			game.Run("wait 6");
			Assert.Equal(Menu.Missions, game.Menu);
			Assert.Equal(1, ProfileManager.getData(total));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AOneUpOrGoldenHeartsContinueTheRunWhereItStopped(bool oneUp)
		{
			// With oneUp false, the profile holds no one-up, so the revive has to come from golden
			// hearts through onClickRevive.
			TestGame game = Running((ProfileData.oneUpUtil, oneUp ? 1 : 0));
			game.Run("wait 2");
			Runner.caughtByWave();
			float x = Runner.getPosition().x;
			int meters = GameStats.getMeters();
			game.Run("wait 0.5", oneUp ? "click buttonHeart" : "wait 0.1");
			if (!oneUp)
				game.Run("click onClickRevive");
			game.Run("wait 3");
			Assert.True(GameLogic.Instance.isGameRunning() && Runner.isAlive());
			Assert.True(Runner.getPosition().x > x && GameStats.getMeters() > meters);
			Assert.Equal(Menu.Hud, game.Menu);
			// The one-up case expects the stock to drop to 0. The heart case expects 4 hearts left
			// after one revive.
			Assert.Equal(oneUp ? 0 : 4, oneUp ? ProfileManager.getData(ProfileData.oneUpUtil) : ShopManager.Instance.currentHearts());
		}

		[Fact]
		public void AMetreIsPointFortySixUnitsRun()
		{
			TestGame game = Running();
			float x = Runner.getPosition().x;
			int meters = GameStats.getMeters();
			game.Run("wait 3");
			// Meters gained must equal the distance run divided by 0.46, within one either way to
			// allow for truncation at both readings. For example, 13.8 units is 30 metres, and 29
			// to 31 is accepted.
			Assert.InRange(GameStats.getMeters() - meters, (int)((Runner.getPosition().x - x) / 0.46f) - 1, (int)((Runner.getPosition().x - x) / 0.46f) + 1);
		}
	}
}
