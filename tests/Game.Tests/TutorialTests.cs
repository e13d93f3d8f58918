/*
 * Walks the first-run tutorial prompt by prompt. FirstRun sets tutorialEnabled to 0, which
 * overrides the 1 that Started sets and so keeps the tutorial on. Step waits up to 20 s for a
 * prompt, requires it to be the only entry of Prompts on screen, then sends the gestures. The main
 * test follows Prompts in order, while the other tests check restarts, re-enabling the tutorial
 * from options, and the glide tick rule.
 */
using System.Linq;
using Xunit;
using static Game.Tests.RunTests;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	/// <summary>The first-run tutorial (issue 10): one test a job, then the step rules.</summary>
	public class TutorialTests
	{
		/// <summary>
		/// The tutorial's prompt objects, in the order the full run shows them.
		/// </summary>
		private static readonly string[] Prompts = { "guiJump1", "guiJump2", "guiSwipeDown", "guiHold", "guiCollect", "guiSwipeRight", "guiPowerDash", "guiGoodLuck" };

		private static TestGame FirstRun()
		{
			TestGame game = Started((ProfileData.tutorialEnabled, 0));
			game.Run("click onClickPlay");
			return game;
		}

		/// <summary>Waits for the prompt, checks it is the only one shown, then makes the gestures.</summary>
		private static void Step(TestGame game, string prompt, params string[] gestures)
		{
			WaitFor(game, () => Shown(game, prompt), 20f);
			// Where keeps the Prompts order, so equality with a one-item array means exactly one
			// prompt is visible.
			Assert.Equal(new[] { prompt }, Prompts.Where(p => Shown(game, p)));
			game.Run(gestures);
		}

		private static void ToTheGlideStep(TestGame game)
		{
			// Three taps spaced 0.8 s apart finish the jump step.
			Step(game, "guiJump1", "tap", "wait 0.8", "tap", "wait 0.8", "tap");
			AfterTheJumpStep(game);
		}

		private static void AfterTheJumpStep(TestGame game)
		{
			Step(game, "guiJump2", "tap");
			Step(game, "guiSwipeDown", "wait 0.4", "swipe down");
		}

		/// <summary>Also: the jump step ticks three jumps and its prompt fades in and out.</summary>
		[Fact]
		public void TheFirstRunTeachesEachGestureInTurnThenRunsOnAndTheNextRunHasNone()
		{
			TestGame game = FirstRun();
			WaitFor(game, () => Shown(game, "guiJump1"), 6f);
			UILabel prompt = game.Device.Find("guiJump1").GetComponent<UILabel>();
			// Still fading in when first found, and fully opaque after the taps below.
			Assert.True(prompt.alpha < 1f);
			Step(game, "guiJump1", "wait 0.5", "tap", "wait 0.8", "tap");
			Assert.Equal(1f, prompt.alpha);
			// Ticks are numbered from 0, so after two jumps guiJumpTick1 is the latest: one jump
			// shows Tick0, two show Tick1 and three show Tick2.
			Assert.True(Shown(game, "guiJumpTick1") && !Shown(game, "guiJumpTick2"));
			game.Run("wait 0.8", "tap", "wait 0.3");
			Assert.True(Shown(game, "guiJumpTick2"));
			WaitFor(game, () => !Shown(game, "guiJump1"), 1f);
			Assert.False(Shown(game, "guiJump2"));
			AfterTheJumpStep(game);
			Step(game, "guiHold", "wait 0.3", "hold 2");
			Step(game, "guiCollect");
			Step(game, "guiSwipeRight");
			WaitFor(game, () => PowerupManager.Instance.isPowerDashReady(), 10f);
			game.Run("wait 0.4", "swipe right");
			Step(game, "guiPowerDash", "wait 0.3", "swipe right");
			Step(game, "guiGoodLuck");
			Assert.True(Runner.isAlive());
			WaitFor(game, () => !Shown(game, "guiGoodLuck"), 6f);
			// Finishing the tutorial sets tutorialEnabled to 1, which Started also uses for a
			// tutorial that is off.
			Assert.Equal(1, ProfileManager.getData(ProfileData.tutorialEnabled));
			int meters = GameStats.getMeters();
			Assert.Contains("label metersCounter:", game.Run("wait 2"));
			Assert.True(GameStats.getMeters() > meters);
			Runner.caughtByWave();
			game.Run("wait 6");
			WaitFor(game, () => game.Device.Find("continueButton") != null, 15f);
			game.Run("click continueButton");
			// The restart on the same folder shows no prompt, and the run covers more than 10
			// meters in 8 s.
			game.Start();
			game.Run("wait 2", "click onClickPlay", "wait 8");
			Assert.DoesNotContain(Prompts, p => Shown(game, p));
			Assert.True(GameStats.getMeters() > 10);
		}

		[Fact]
		public void ARestartDuringTheJumpStepCountsEachJumpOnce()
		{
			TestGame game = FirstRun();
			Step(game, "guiJump1", "wait 0.5", "tap", "wait 0.8", "click pauseButton", "click onClickRestart");
			// After the restart, one new jump shows only Tick0, so the jump made before the
			// restart is not counted again.
			Step(game, "guiJump1", "wait 0.5", "tap", "wait 0.8");
			Assert.True(Shown(game, "guiJumpTick0") && !Shown(game, "guiJumpTick1"));
		}

		[Fact]
		public void TurningTheTutorialBackOnInOptionsGivesItAgain()
		{
			TestGame game = Started();
			Assert.Contains("label _optionsTutorialButton: " + Localization.Get("btnTutorialonOptions"), game.Run("click onClickOptions", "click _toggleTutorial"));
			game.Run("click onClickBack", "click onClickPlay");
			WaitFor(game, () => Shown(game, "guiJump1"), 6f);
			// The tutorial starts from 0 meters.
			Assert.Equal(0, GameStats.getMeters());
		}

		[Fact]
		public void GlideTicksCountOnlyUnbrokenGlidesOfPointFourSeconds()
		{
			TestGame game = FirstRun();
			ToTheGlideStep(game);
			// A 0.7 s hold earns no tick, a 1.1 s hold earns the first, and a 1.5 s hold brings
			// the count to Tick2.
			Step(game, "guiHold", "wait 0.3", "hold 0.7", "wait 1");
			Assert.False(Shown(game, "guiGlideTick0"));
			game.Run("hold 1.1", "wait 1");
			Assert.True(Shown(game, "guiGlideTick0") && !Shown(game, "guiGlideTick1"));
			game.Run("hold 1.5");
			Assert.True(Shown(game, "guiGlideTick2"));
		}
	}
}
