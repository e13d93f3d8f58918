/*
 * Checks the world during a run: chunk streaming and pooling, difficulty, pickups and their
 * payouts, the rocket, area switches, area animals and hazards, obstacle counters, power-up
 * chances and items spent at the start of a run. Most tests start from Running or Riding, then
 * steer the game through GameLogic, PowerupManager and GameStats and read the results back as stat
 * values. Riding keeps the runner on a hog, and Gaps measures how far apart a chance function
 * comes true over repeated calls. OpenedChest exposes a chest's pick handler so a chest can pay
 * out without a collision.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.RunTests;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	/// <summary>The world (issue 5): one test a job, then the rules they rest on.</summary>
	public class WorldTests
	{
		/// <summary>A run on a hog for the given time: pits cannot swallow the runner meanwhile.</summary>
		private static TestGame Riding(float seconds, params (ProfileData item, int count)[] items)
		{
			TestGame game = Running(items);
			Runner.rideAnimal(MainCharacter.PlayerState.Hog, seconds);
			return game;
		}

		private static int Stat(Stats stat)
		{
			return GameStats.getValue(stat);
		}

		/// <summary>How many calls apart a chance comes true, over 60 calls.</summary>
		private static IEnumerable<int> Gaps(System.Func<bool> chance)
		{
			// Records the call indices at which the chance came true, and needs at least 6 hits to
			// have gaps to check.
			List<int> hits = Enumerable.Range(0, 60).Where(i => chance()).ToList();
			Assert.True(hits.Count >= 6);
			// Each hit minus the previous one: hits at 3, 11 and 19 give gaps of 8 and 8.
			return hits.Skip(1).Select((h, i) => h - hits[i]);
		}

		private class OpenedChest : TreasureChest
		{
			public void open()
			{
				// Calls the chest's pick handler directly, as if the runner had touched it.
				onPick();
			}
		}

		[Fact]
		public void ChunksStreamAheadOfTheCameraAndLeaveBehindIt()
		{
			TestGame game = Riding(60f);
			SceneManager scenes = SceneManager.Instance;
			for (int i = 0; i < 12; i++)
			{
				game.Run("wait 1");
				// Each second, some active chunk reaches past the camera's right edge.
				Assert.Contains(scenes.activeSceneList, s => s.transform.position.x + s.maxX > BKCamera.Instance.cameraRight);
				// No active chunk may end more than 0.5 behind the camera's left edge.
				Assert.DoesNotContain(scenes.activeSceneList, s => s.transform.position.x + s.maxX < BKCamera.Instance.cameraLeft - 0.5f);
			}
			Assert.True(Runner.getPosition().x > 40f);
			BKScene[] pooled = GameObject.Find("scenes").GetComponentsInChildren<BKScene>(true);
			// Chunks left in the pool are both inactive and free.
			Assert.All(pooled.Where(s => !scenes.activeSceneList.Contains(s)), s => Assert.False(s.gameObject.activeSelf || s.inUse));
		}

		[Fact]
		public void APooledChunkIsHandedOutOnceItIsFree()
		{
			Started();
			GameObject prefab = SceneManager.Instance.scenesPrefab.transform.GetChild(0).gameObject;
			float x = 100f;
			BKScene a = SceneManager.Instance.addScene(prefab, ref x).GetComponent<BKScene>();
			BKScene b = SceneManager.Instance.addScene(prefab, ref x).GetComponent<BKScene>();
			SceneManager.Instance.removeScene(a);
			SceneManager.Instance.removeScene(b);
			BKScene c = SceneManager.Instance.addScene(prefab, ref x).GetComponent<BKScene>();
			// Once both are removed, the next add reuses one of them, and the other stays free.
			Assert.True(c == a || c == b);
			Assert.False((c == a ? b : a).inUse);
		}

		[Fact]
		public void DifficultyRisesAfterACycleOncePastItsDistance()
		{
			TestGame game = Riding(60f);
			List<int> added = new List<int>();
			// Records the difficulty of every chunk added. The handler is dropped by TestGame's
			// clearing of static delegates before the next build.
			SceneManager.onNewScene = s => added.Add(s.difficulty);
			game.Run("wait 7");
			// Within 7 s the highest difficulty is 2, and once the distance is set to 300 a
			// difficulty-3 chunk arrives within 20 s.
			Assert.Equal(2, added.Max());
			GameStats.setValue(Stats.DISTANCE, 300);
			WaitFor(game, () => added.Contains(3), 20f);
		}

		[Fact]
		public void BananasAndBalloonsPayWithTheMultipliersAndTheMagnetAndFillTheDashBar()
		{
			TestGame game = Riding(60f, (ProfileData.doubleBananasUtil, 1), (ProfileData.goldenBananaItem, 1));
			Runner.eatRainbowBanana();
			PowerupManager.Instance.activateMagnet();
			game.Run("wait 3");
			int grabbed = Stat(Stats.GRABBED_BANANAS);
			// With both multipliers and the rainbow banana active, each banana counts 8, so the
			// total is a multiple of 8.
			Assert.True(grabbed > 0 && grabbed % 8 == 0);
			Assert.Equal(grabbed, Stat(Stats.GRABBED_BANANAS_DOUBLE));
			Assert.Equal(grabbed, Stat(Stats.GRABBED_BANANAS_MAGNET));
			Assert.Contains("label bananaCounter: " + grabbed + "\n", game.Screen);
			// Each base banana fills 1/11 of the dash bar: 88 grabbed is 11 bananas, a full bar,
			// with up to 0.02 allowed below.
			Assert.InRange(PowerupManager.Instance.getPowerDashValue(), grabbed / 8 / 11f - 0.02f, grabbed / 8 / 11f);
			int worth = 0;
			// Steps one frame at a time until a balloon is hit, keeping the count and the
			// multiplier from the frame before the hit.
			while (Stat(Stats.COLLISION_WITH_BALLOON) == 0)
			{
				Assert.True(Runner.getPosition().x < 300f);
				grabbed = Stat(Stats.GRABBED_BANANAS);
				worth = Runner.getBananaMultiplier() * PowerupManager.Instance.getPowerUpBananaMultiplier();
				game.Device.Frames(1);
			}
			// A balloon pays 30 to 31 times the per-banana worth.
			Assert.InRange(Stat(Stats.GRABBED_BANANAS) - grabbed, 30 * worth, 31 * worth);
		}

		[Fact]
		public void TheRocketCarriesTheRunnerOverToTheBeach()
		{
			TestGame game = Running();
			// Spawned 2 units ahead and 0.3 up. In the jungle only the jungle variant is shown.
			PowerupManager.Instance.forceSpawnRocket(Runner.transform.position + new Vector3(2f, 0.3f, 0));
			Rocket rocket = (Rocket)Object.FindObjectOfType(typeof(Rocket));
			Assert.True(rocket.jungleRocket.activeSelf && !rocket.beachRocket.activeSelf);
			WaitFor(game, () => Runner.getPlayerState() == MainCharacter.PlayerState.Rocket, 1f);
			Assert.Equal(1, Stat(Stats.GRABBED_ROCKETS));
			Assert.False(Runner.normalGorilla.activeSelf);
			WaitFor(game, () => GameLogic.Instance.currentAreaType == eArea.BEACH, 3f);
			game.Run("wait 2");
			Assert.True(Runner.normalGorilla.activeSelf && Runner.isAlive());
			Assert.Equal(MainCharacter.PlayerState.Normal, Runner.getPlayerState());
			Assert.Equal(1, Stat(Stats.ACCESS_BEACH));
		}

		[Theory]
		[InlineData(1, 100)]
		[InlineData(2, 200)]
		[InlineData(4, 400)]
		public void ATreasureChestPaysByItsLevel(int level, int bananas)
		{
			TestGame game = Running((ProfileData.treasurePowerup, level));
			// A hand-built chest with its closed and open renderers. One frame passes before it is
			// opened.
			OpenedChest chest = new GameObject("chest").AddComponent<OpenedChest>();
			chest.spriteRenderer = chest.gameObject.AddComponent<SpriteRenderer>();
			chest.openSpriteRenderer = Builder.Add<SpriteRenderer>("open", chest.transform);
			game.Device.Frames(1);
			int grabbed = Stat(Stats.GRABBED_BANANAS);
			chest.open();
			// The payout is 100 per level: level 2 gives 200.
			Assert.Equal(bananas, Stat(Stats.GRABBED_BANANAS_TREASURE));
			Assert.Equal(bananas, Stat(Stats.GRABBED_BANANAS) - grabbed);
			Assert.True(chest.openSpriteRenderer.enabled);
		}

		[Fact]
		public void EntrancesLeadFromTheJungleIntoTheOtherAreas()
		{
			TestGame game = Riding(60f);
			List<eArea> visited = new List<eArea>();
			// Records each area the game switches to.
			GameLogic.onSwitchArea += a => visited.Add(a);
			WaitFor(game, () => visited.Count >= 2, 40f);
			Assert.Contains(visited[0], new[] { eArea.CAVE, eArea.UNDERWATER });
			Assert.Equal(visited.Count(a => a == eArea.CAVE), Stat(Stats.ACCESS_CAVE));
			Assert.Equal(visited.Count(a => a == eArea.UNDERWATER), Stat(Stats.ACCESS_UNDERWATER));
			Assert.Equal(visited.Count(a => a == eArea.TREE_TOP), Stat(Stats.ACCESS_TREETOP));
		}

		[Theory]
		[InlineData(eArea.CAVE, Stats.ACCESS_CAVE)]
		[InlineData(eArea.UNDERWATER, Stats.ACCESS_UNDERWATER)]
		[InlineData(eArea.TREE_TOP, Stats.ACCESS_TREETOP)]
		public void SwitchingAreaMakesItCurrentWithItsOwnChunks(eArea area, Stats access)
		{
			TestGame game = Riding(60f);
			GameLogic.Instance.switchArea(area);
			game.Run("wait 5");
			Assert.Equal(area, GameLogic.Instance.currentAreaType);
			Assert.Equal(1, Stat(access));
			// The crocodile is active only underwater, and chunks ahead of the runner belong to
			// the new area.
			Assert.Equal(area == eArea.UNDERWATER, ((UnderWater)GameLogic.Instance.getArea(eArea.UNDERWATER)).crocodile.activeInHierarchy);
			Assert.All(SceneManager.Instance.activeSceneList.Where(s => s.transform.position.x > Runner.getPosition().x), s => Assert.Equal(area, s.area));
			Assert.Equal(area == eArea.TREE_TOP, Object.FindObjectsOfType<CanopyRope>().Length > 0);
		}

		[Fact]
		public void ATreetopJumpCatchesTheCanopyRopes()
		{
			TestGame game = Running();
			GameLogic.Instance.switchArea(eArea.TREE_TOP);
			// Waits until a rope starts less than 1 unit ahead of the runner, then jumps.
			WaitFor(game, () => Object.FindObjectsOfType<CanopyRope>().Any(r => r.startPoint.x < Runner.getPosition().x + 1f), 4f);
			game.Run("tap");
			WaitFor(game, () => Runner.getMoveState() == MoveController.PlayerStates.Rope, 1f);
			Assert.Equal(1, Stat(Stats.GRABBED_ROPES));
			game.Run("wait 3");
			Assert.True(Runner.isAlive());
			Assert.True(Stat(Stats.CANOPY_ROPE_CHANGED) >= 1);
		}

		[Fact]
		public void TheCrocodileCatchesUpUnderwaterWhenTheRunnerStumblesAndBites()
		{
			TestGame game = Running((ProfileData.luckyCharmItem, 1));
			GameLogic.Instance.switchArea(eArea.UNDERWATER);
			game.Run("wait 1");
			Transform crocodile = WaterCrocodile.Instance.transform;
			// The crocodile follows 1 to 3 units behind the runner.
			Assert.InRange(Runner.getPosition().x - crocodile.position.x, 1f, 3f);
			// The obstacle spawned 1 unit ahead makes the runner stumble, so the crocodile reaches
			// him.
			PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, Runner.transform.position + new Vector3(1f, 0, 0));
			WaitFor(game, () => !Runner.isAlive(), 10f);
			Assert.Equal(MainCharacter.DeathType.Crocodile, Runner.deathType);
			Assert.Equal(1, Stat(Stats.CROCK_BITES));
			Assert.True(GameLogic.Instance.IsOnGameOver());
		}

		[Fact]
		public void AReviveAfterTheCrocodilesBiteStartsItBehindTheRunnerAgain()
		{
			TestGame game = Running((ProfileData.luckyCharmItem, 1));
			GameLogic.Instance.switchArea(eArea.UNDERWATER);
			game.Run("wait 1");
			// Runs at a desired speed of 10 for the rest of the test.
			Runner.getMoveController().setDesiredVelocity(10f);
			PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, Runner.transform.position + new Vector3(1f, 0, 0));
			WaitFor(game, () => !Runner.isAlive(), 10f);
			game.Run("wait 0.5", "click onClickRevive");
			WaitFor(game, () => Runner.isAlive() && GameLogic.Instance.isGameRunning(), 4f);
			Assert.InRange(Runner.getPosition().x - WaterCrocodile.Instance.transform.position.x, 1f, 3f);
			// Late in a run he runs on at his speed, so the crocodile does not catch him again.
			game.Run("wait 2");
			Assert.True(Runner.isAlive());
			Assert.True(Runner.getPosition().x > WaterCrocodile.Instance.transform.position.x);
		}

		[Fact]
		public void ABeachCrabJumpsAsTheRunnerComesAndCountsHowHeGotPast()
		{
			TestGame game = Riding(60f);
			GameLogic.Instance.switchArea(eArea.BEACH);
			GameStats.setValue(Stats.DISTANCE, 300);
			// Beach crabs appear past the distance set here. The test waits for one that is
			// jumping.
			WaitFor(game, () => Object.FindObjectsOfType<CrabJump>().Any(c => c.crabJump.activeSelf), 20f);
			CrabJump crab = Object.FindObjectsOfType<CrabJump>().First(c => c.crabJump.activeSelf);
			WaitFor(game, () => Stat(Stats.AVOIDED_BELLOW_JUMP_CRAB) == 1, 2f);
			Assert.True(Runner.isAlive());
			// The runner passes under the crab, which is counted as an avoided crab.
			Assert.True(crab.transform.position.y > Runner.getPosition().y + MainCharacter.HEIGHT);
		}

		[Theory]
		[InlineData(eArea.JUNGLE, MainCharacter.PlayerState.Toucan, Stats.GRABBED_BIRDS)]
		[InlineData(eArea.CAVE, MainCharacter.PlayerState.Hog, Stats.GRABBED_HOGS)]
		[InlineData(eArea.UNDERWATER, MainCharacter.PlayerState.Turtle, Stats.GRABBED_TURTLES)]
		[InlineData(eArea.BEACH, MainCharacter.PlayerState.Snake, Stats.GRABBED_SNAKES)]
		public void PastItsDistanceTheAreasAnimalComesAndIsRidden(eArea area, MainCharacter.PlayerState ride, Stats grabbed)
		{
			TestGame game = Started();
			game.Run("click onClickPlay", "wait 1");
			GameLogic.Instance.switchArea(area);
			// A distance of 150 is past the area animal's distance, so the animal comes.
			GameStats.setValue(Stats.DISTANCE, 150);
			WaitFor(game, () => Runner.isOnAnimal(), 8f);
			Assert.Equal(ride, Runner.getPlayerState());
			Assert.Equal(1, Stat(grabbed));
			// Only the toucan ride is checked further.
			if (ride != MainCharacter.PlayerState.Toucan)
				return;
			// The toucan flies over chunks without floor, where the piranhas below bite.
			WaitFor(game, () => Stat(Stats.COLLISION_WITH_PIRANA) == 1, 8f);
			Assert.True(Stat(Stats.DISTANCE_TOUCAN) > 0);
			Assert.Contains(SceneManager.Instance.activeSceneList, s => s.noPlatforms && s.transform.position.x < Runner.getPosition().x);
		}

		[Theory]
		[InlineData(eArea.CAVE, MainCharacter.PlayerState.Hog)]
		[InlineData(eArea.UNDERWATER, MainCharacter.PlayerState.Turtle)]
		[InlineData(eArea.BEACH, MainCharacter.PlayerState.Hog)]
		public void EachKindOfObstacleCountsItsOwnHits(eArea area, MainCharacter.PlayerState ride)
		{
			TestGame game = Running();
			Runner.rideAnimal(ride, 60f);
			GameStats.setValue(Stats.DISTANCE, 1500);
			// Back into the area at once whenever its exit leads out (a rest chunk comes first); the boar rides on under a cheetah boost.
			for (int i = 0; i < 200; i++)
			{
				GameLogic.Instance.switchArea(area);
				if (ride != MainCharacter.PlayerState.Turtle)
					Runner.startCheeta(true);
				game.Run("wait 0.25");
			}
			// The turtle knocks obstacles over and its ride goes on.
			Assert.Equal(ride == MainCharacter.PlayerState.Turtle, Runner.isOnTurtle());
			// Every COLLISION_WITH_ stat except the overall total and the balloon.
			Stats[] kinds = System.Enum.GetValues<Stats>().Where(s => s.ToString().StartsWith("COLLISION_WITH_") && s != Stats.COLLISION_WITH_OBSTACLES && s != Stats.COLLISION_WITH_BALLOON).ToArray();
			Assert.True(kinds.Count(k => Stat(k) > 0) >= 3);
			// The per-kind counts add up to the total, and at least three kinds were hit.
			Assert.Equal(Stat(Stats.COLLISION_WITH_OBSTACLES), kinds.Sum(Stat));
			// On the turtle every hit is also counted as a turtle hit. On the hog that count stays
			// at 0.
			Assert.Equal(ride == MainCharacter.PlayerState.Turtle ? Stat(Stats.COLLISION_WITH_OBSTACLES) : 0, Stat(Stats.TURTLE_COLLISION_WITH_OBSTACLE));
		}

		[Fact]
		public void EnteringTheBeachTwiceInARunWinsVisitTheBeachTwice()
		{
			TestGame game = MissionTests.Player(Missions.VisitBeach);
			game.Run("click onClickPlay", "wait 2.5");
			Runner.rideAnimal(MainCharacter.PlayerState.Hog, 60f);
			string screen = "";
			// Beach, jungle, beach: two entries into the beach in one run.
			foreach (eArea area in new[] { eArea.BEACH, eArea.JUNGLE, eArea.BEACH })
			{
				GameLogic.Instance.switchArea(area);
				screen += game.Run("wait 0.5");
			}
			Assert.Equal(2, Stat(Stats.VISIT_BEACH_TIMES));
			Assert.Contains("label popupMissionText: " + Localization.Get(MissionTests.Find(Missions.VisitBeach)._titleTextKey), screen);
		}

		[Fact]
		public void ADashSmashesAnObstacleAndCountsIt()
		{
			TestGame game = Running((ProfileData.fullPowerBarUtil, 1));
			// A full power bar lets the swipe start a dash, and the obstacle is spawned 1.5 units
			// ahead of the runner.
			game.Run("wait 0.5", "swipe right");
			PoolManager.Instance.spawnObject(BKId.PIRANHA_TOUCAN, Runner.transform.position + new Vector3(1.5f, 0, 0));
			game.Run("wait 1");
			Assert.True(Runner.isAlive());
			Assert.Equal(1, Stat(Stats.TACKLED_OBSTACLES));
			Assert.Equal(1, Stat(Stats.DESTROYED_OBSTACLES));
			Assert.Equal(1, Stat(Stats.COLLISION_WITH_OBSTACLES));
		}

		[Fact]
		public void PowerUpsComeByTheirChances()
		{
			TestGame game = Started((ProfileData.magnetPowerup, 1), (ProfileData.bananaRainbowPowerup, 2));
			game.Run("click onClickPlay", "wait 1");
			PowerupManager p = PowerupManager.Instance;
			// The magnet comes true every 7 to 9 calls and the rainbow banana every 4 to 6.
			Assert.All(Gaps(p.canShowMagnet), g => Assert.InRange(g, 7, 9));
			Assert.All(Gaps(p.canShowRainbowBanana), g => Assert.InRange(g, 4, 6));
			Assert.False(p.canShowTreasureChest());
			Assert.False(p.canShowRocket());
			// Chests need a distance past 1000. Level 1 gives about a quarter of 400 calls (60 to
			// 140), and level 4 gives 200 to 280.
			GameStats.setValue(Stats.DISTANCE, 1001);
			ProfileManager.setData(ProfileData.treasurePowerup, 1);
			Assert.InRange(Enumerable.Range(0, 400).Count(i => p.canShowTreasureChest()), 60, 140);
			ProfileManager.setData(ProfileData.treasurePowerup, 4);
			Assert.InRange(Enumerable.Range(0, 400).Count(i => p.canShowTreasureChest()), 200, 280);
			ProfileManager.setData(ProfileData.timesEnteredCaveTotal, 1);
			ProfileManager.setData(ProfileData.underwaterAccess, 1);
			// With cave and underwater both reached, the rocket comes once and not on the very
			// next call.
			Assert.True(p.canShowRocket());
			Assert.False(p.canShowRocket());
		}

		[Fact]
		public void RunStartItemsAreSpentAsTheRunStarts()
		{
			TestGame game = Started((ProfileData.luckyCharmItem, 1), (ProfileData.goldenBananaItem, 1), (ProfileData.doubleBananasUtil, 2),
				(ProfileData.waterBounceUtil, 1), (ProfileData.bananaDashUtil, 1));
			// At 2.6 s the runner is tackling. doubleBananasUtil drops from 2 to 1, and the water
			// bounce and banana dash are both used up.
			game.Run("click onClickPlay", "wait 2.6");
			Assert.True(Runner.isTackling());
			Assert.Equal(1, ProfileManager.getData(ProfileData.doubleBananasUtil));
			Assert.Equal(0, ProfileManager.getData(ProfileData.waterBounceUtil) + ProfileManager.getData(ProfileData.bananaDashUtil));
			// The lucky charm and the golden banana are not spent at the start, and the banana
			// multiplier is 4.
			Assert.Equal(2, ProfileManager.getData(ProfileData.luckyCharmItem) + ProfileManager.getData(ProfileData.goldenBananaItem));
			Assert.Equal(4, PowerupManager.Instance.getPowerUpBananaMultiplier());
			// Each shift lowers the runner by 0.5. After both, he is still alive and one water
			// bounce has been counted.
			Runner.transform.position += new Vector3(0, -0.5f, 0);
			game.Run("wait 2");
			Runner.transform.position += new Vector3(0, -0.5f, 0);
			game.Run("wait 1");
			Assert.True(Runner.isAlive());
			Assert.Equal(1, Stat(Stats.BOUNCES_WATER));
		}
	}
}
