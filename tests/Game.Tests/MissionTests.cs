/*
 * Tests mission progress, replacement, rewards and skips by editing MissionManager's static
 * mission list and ProfileManager values directly. The tests then either feed GameStats values or
 * run the game through TestGame commands. Player builds the starting state: it marks the earlier
 * one-run missions finished so the wanted missions become current, and tests that edit the state
 * call getCurrentMissions(true) before feeding stats. Status values are read as the code shows
 * them: NotActive before a mission is won, NotResolved once won but not yet ticked off, and
 * Finnished after the missions screen ticks it off and saves it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		/// <summary>
		/// A player past the tutorial whose open missions start with the given ones: every
		/// one-run mission listed before the last of them is finished already.
		/// </summary>
		internal static TestGame Player(params Missions[] shown)
		{
			TestGame game = TestGame.Started();
			// last is the highest list index among the requested missions, and -1 when none are
			// given, so the loop then marks nothing. For example, with requested missions at
			// indexes 4 and 9, the one-run missions at 0–8 other than index 4 become finished,
			// while 9 and later keep their status.
			int last = shown.Length == 0 ? -1 : Array.ConvertAll(shown, m => MissionManager._missionList.IndexOf(Find(m))).Max();
			for (int i = 0; i < last; i++)
			{
				Mission m = MissionManager._missionList[i];
				// Cumulative missions keep their status, so they can still fill slots next to the
				// requested ones.
				if (!(m is CumulativeMission) && Array.IndexOf(shown, m._missionIndex) < 0)
					m._status = MissionStatus.Finnished;
			}
			return game;
		}

		internal static Mission Find(Missions id)
		{
			// Gives the first mission in the list with this id, or null if there is none.
			return MissionManager._missionList.Find(m => m._missionIndex == id);
		}

		private static string Text(Missions id)
		{
			return Localization.Get(Find(id)._titleTextKey);
		}

		private static Mission Slot(int index)
		{
			// Reads the current slots with false, unlike the setup calls that pass true after
			// editing statuses.
			return MissionManager.getCurrentMissions(false)[index];
		}

		/// <summary>The run ends: the character is caught, and the revive offer is declined.</summary>
		private static string Die(TestGame game)
		{
			GameLogic.Instance.mainChar.caughtByWave();
			// The 0.1 s wait lets the revive offer appear before the click declines it, and the
			// returned text is the screen after that.
			return game.Run("wait 0.1", "click onClickBack");
		}

		[Fact]
		public void ARunsStatsWinAPlainACumulativeAndASubclassMissionWithThePopup()
		{
			TestGame game = Player(Missions.CompleteRunUsingHat, Missions.Revive);
			// The cumulative counter starts at 295, so the few seconds of this run finish
			// CumulativeMission1 and show its popup.
			ProfileManager.setData(ProfileData.cumulativeMissionCounter1, 295);
			ShopManager.Instance.getHat(Hats.Arr).equip();
			string screen = game.Run("click onClickPlay", "wait 5");
			Assert.Contains("label popupMissionText: " + Text(Missions.CumulativeMission1), screen);
			GameLogic.Instance.mainChar.caughtByWave();
			// Being caught wins the hat mission, and the revive click wins the Revive mission,
			// each with its own popup.
			Assert.Contains("label popupMissionText: " + Text(Missions.CompleteRunUsingHat), game.Run("wait 0.1"));
			Assert.Contains("label popupMissionText: " + Text(Missions.Revive), game.Run("click onClickRevive"));
			// All current slots are now won but not yet ticked off.
			Assert.All(MissionManager.getCurrentMissions(false), m => Assert.Equal(MissionStatus.NotResolved, m._status));
		}

		[Fact]
		public void OneRunMissionsStartOverEachRunWhileCumulativeOnesCarryTheirProgress()
		{
			Player();
			// Cumulative pointer 1 puts CumulativeMission2 in the first slot once the missions are
			// picked again.
			ProfileManager.setData(ProfileData.cumulativeMissionPointer, 1);
			MissionManager.getCurrentMissions(true);
			Mission bananas = Find(Missions.CollectBananasA), total = Find(Missions.CumulativeMission2);
			Assert.Same(total, Slot(0));
			// A run ended by a death: the missions screen keeps the run's progress.
			GameStats.addValue(Stats.GRABBED_BANANAS, 99);
			MissionManager.commitCurrentCumulativeMissionTempValues();
			GameStats.reset();
			// A run quit from the pause menu: it drops the run's progress.
			GameStats.addValue(Stats.GRABBED_BANANAS, 99);
			Assert.Equal(MissionStatus.NotActive, bananas._status);
			MissionManager.resetCurrentCumulativeMissionTempValues();
			GameStats.reset();
			Assert.Equal(99, total.getCurrentValue());
			// GameStats.reset starts the one-run count over, so 100 bananas in this run win
			// CollectBananasA, while the total stands at 99 + 100 = 199 and is not yet won.
			GameStats.addValue(Stats.GRABBED_BANANAS, 100);
			Assert.Equal(MissionStatus.NotResolved, bananas._status);
			Assert.Equal(MissionStatus.NotActive, total._status);
			// A further 101 brings the total to 99 + 100 + 101 = 300 and wins it; the dropped 99
			// is not counted.
			GameStats.addValue(Stats.GRABBED_BANANAS, 101);
			Assert.Equal(MissionStatus.NotResolved, total._status);
			Assert.Equal(300, ProfileManager.getData(ProfileData.cumulativeMissionCounter2));
		}

		[Theory]
		[InlineData(Missions.RunIntoPiranhaBlowfishSquidOrder, "COLLISION_WITH_PIRANA COLLISION_WITH_BLOWFISH COLLISION_WITH_SQUID", true)]
		[InlineData(Missions.RunIntoPiranhaBlowfishSquidOrder, "COLLISION_WITH_BLOWFISH COLLISION_WITH_PIRANA COLLISION_WITH_SQUID", false)]
		[InlineData(Missions.SkipOnePickSecondSnake, "AVOIDED_SNAKES GRABBED_SNAKES", true)]
		[InlineData(Missions.SkipOnePickSecondSnake, "GRABBED_SNAKES AVOIDED_SNAKES", false)]
		[InlineData(Missions.RunIntoBatBarrelSpiderWeb, "COLLISION_WITH_WEBS COLLISION_WITH_BATS COLLISION_WITH_SLOWBARREL", true)]
		[InlineData(Missions.RunIntoBatBarrelSpiderWeb, "COLLISION_WITH_WEBS COLLISION_WITH_BATS COLLISION_WITH_BATS", false)]
		public void AMissionOfItsOwnClassIsWonOnlyByItsCondition(Missions id, string events, bool won)
		{
			Player(id);
			MissionManager.getCurrentMissions(true);
			// Each named stat is raised by 1 in the given order; a name that is not a Stats member
			// makes Enum.Parse throw. For example, piranha, blowfish, squid in that order wins,
			// while any other order does not.
			foreach (string e in events.Split(' '))
				GameStats.addValue((Stats)Enum.Parse(typeof(Stats), e), 1);
			Assert.Equal(won, Find(id).isNotResolved());
		}

		[Fact]
		public void AfterARunTheWonMissionIsTickedOffReplacedByTheNextAndSaved()
		{
			TestGame game = Player(Missions.AccessCaveA, Missions.CompleteRunUsingHat);
			// The equipped hat lets the hat mission be won as soon as this run ends.
			ShopManager.Instance.getHat(Hats.Arr).equip();
			game.Run("click onClickPlay", "wait 4");
			string screen = Die(game);
			Assert.Equal(GuiController.MenuType.Missions, game.Menu);
			GuiMissions missions = game.Scene.Gui.transform.Find("Missions").GetComponent<GuiMissions>();
			// Right after the death, the third slot still shows the won hat mission with its tick,
			// and neither a skip button nor continueButton is shown yet.
			Assert.Contains(Text(Missions.CompleteRunUsingHat), missions.missionText3.text);
			Assert.True(missions.missionCheck3.gameObject.activeSelf);
			Assert.DoesNotContain("button skipButton3", screen);
			Assert.DoesNotContain("button continueButton", screen);
			// Within 10 s the won mission is replaced by the next one and continueButton appears.
			screen = game.Run("wait 10");
			Assert.Contains(Text(Missions.Collect75BananasUnderwater), missions.missionText3.text);
			Assert.False(missions.missionCheck3.gameObject.activeSelf);
			Assert.Contains("button continueButton", screen);
			// After a restart the mission is still Finnished, and the completed count toward the
			// next reward is 1, so both were saved.
			game.Start();
			game.Run("wait 1");
			Assert.Equal(MissionStatus.Finnished, Find(Missions.CompleteRunUsingHat)._status);
			Assert.Equal(1, ProfileManager.getData(ProfileData.completedMissionsSinceReward));
		}

		[Fact]
		public void ACumulativeSlotAfterAOneRunSlotCountsDownToo()
		{
			TestGame game = Player(Missions.AccessCaveA);
			// With every other one-run mission finished, the third slot can only be filled by a
			// cumulative mission.
			MissionManager._missionList.FindAll(m => !(m is CumulativeMission) && m != Find(Missions.AccessCaveA)).ForEach(m => m._status = MissionStatus.Finnished);
			game.Run("click onClickPlay", "wait 4");
			GameStats.addValue(Stats.GRABBED_BANANAS, 5);
			Assert.True(Slot(2) is CumulativeMission);
			Die(game);
			game.Run("wait 10");
			GuiMissions missions = game.Scene.Gui.transform.Find("Missions").GetComponent<GuiMissions>();
			// The third slot's text shows the cumulative mission's remaining amount after the 5
			// bananas of the run.
			Assert.Equal(Slot(2).getLeftValue() + " " + Localization.Get("txtLeft"), missions.missionCumulativeText3.text);
		}

		[Fact]
		public void WithEveryMissionDoneTheScreenOffersTheCumulativeOnesAgain()
		{
			TestGame game = Player();
			// When every mission is finished, the first slot is given a cumulative mission again,
			// with its progress bar shown.
			MissionManager._missionList.ForEach(m => m._status = MissionStatus.Finnished);
			game.Run("click onClickMissions");
			GuiMissions missions = game.Scene.Gui.transform.Find("Missions").GetComponent<GuiMissions>();
			Assert.True(Slot(0) is CumulativeMission && missions.missionBar1.gameObject.activeSelf);
		}

		[Fact]
		public void EveryThirdMissionGrantsTheNextRewardAndItsHatCanBeEquippedAtOnce()
		{
			TestGame game = Player();
			// Two completions are already counted, so the skip below is the third and grants
			// reward index 6.
			ProfileManager.setData(ProfileData.completedMissionsSinceReward, 2);
			ProfileManager.setData(ProfileData.currentRewardIndex, 6);
			// The free skip goes through the popup's YesButton and completes the mission.
			string screen = game.Run("click onClickMissions", "click skipButton2", "click YesButton", "wait 1");
			Hat hat = ShopManager.Instance.getHat(Hats.SonGokong);
			Assert.Contains("label rewardDescription: " + Localization.Get(hat.title), screen);
			Assert.True(hat.isBought());
			// Equipping from the reward screen makes the hat the current one, and the screen moves
			// on to the next reward, a x5 multiplier.
			screen = game.Run("click equipNowButton");
			Assert.DoesNotContain("rewardDescription", screen);
			Assert.True(hat.isEquipped());
			Assert.Same(hat, HatManager.Instance.getCurrentHat());
			Assert.Contains("label rewardTitle: x5 ", screen);
			Assert.Equal(0, ProfileManager.getData(ProfileData.completedMissionsSinceReward));
		}

		/// <summary>
		/// The track grants its entries in order; the next one passes over hats already owned and
		/// multipliers no better than the current one, and wraps after the last.
		/// </summary>
		[Theory]
		[InlineData(0, 1, false, 1, 2, 0)]
		[InlineData(1, 2, false, 2, 2, 2000)]
		[InlineData(5, 1, false, 6, 4, 0)]
		[InlineData(5, 1, true, 7, 4, 0)]
		[InlineData(70, 30, false, 1, 30, 0)]
		public void TheRewardTrackGrantsInOrderSkipsWhatIsOwnedAndWraps(int index, int multiplier, bool ownsHat, int next, int multiplierAfter, int bananas)
		{
			Player();
			RewardManager rewards = RewardManager.Instance;
			ProfileManager.setData(ProfileData.currentRewardIndex, index);
			ProfileManager.setData(ProfileData.scoreMultiplier, multiplier);
			if (ownsHat)
				ProfileManager.setData(ShopManager.Instance.getHat(Hats.SonGokong).profileIndex, (int)Item.ItemStatus.BOUGHT);
			// The first two completions grant nothing, and the third grants the current entry,
			// leaving one received reward and no progress toward the next.
			rewards.addCompletedMission();
			rewards.addCompletedMission();
			Assert.Equal(0, ProfileManager.getData(ProfileData.receivedRewards));
			rewards.addCompletedMission();
			// Rows read as: entry 0 raises x1 to x2, and entry 1 gives 2000 bananas. From index 5,
			// the next entry is 6 unless the hat there is owned, in which case it is 7. From 70
			// with x30, the track wraps, and entry 0's x2 is no better than x30, so it is passed
			// over and the next is 1.
			rewards.setNextReward();
			Assert.Equal(next, rewards.getCurrentRewardIndex());
			Assert.Equal(multiplierAfter, rewards.getMultiplier());
			Assert.Equal(bananas, ShopManager.Instance.currentBananas());
			Assert.Equal(1, ProfileManager.getData(ProfileData.receivedRewards));
			Assert.Equal(0f, rewards.getRewardProgress());
		}

		[Fact]
		public void TheDailySkipPlaysAVideoAndReplacesTheMission()
		{
			TestGame game = Player();
			// With no recent skip, skipButton2 offers the free skip popup rather than the paid
			// onSkip button.
			string screen = game.Run("click onClickMissions", "click skipButton2");
			Assert.Contains("popup: " + Localization.Get("ctRewardSkipMission"), screen);
			game.Run("click YesButton", "wait 1");
			// The skipped mission in the second slot is finished, AccessCaveA takes its place, and
			// the skip counts toward the next reward.
			Assert.Equal(MissionStatus.Finnished, Find(Missions.CollectBananasA)._status);
			Assert.Same(Find(Missions.AccessCaveA), Slot(1));
			Assert.Equal(1, ProfileManager.getData(ProfileData.completedMissionsSinceReward));
			// The skip time is stored as seconds since 2010 and must be within 2 s of now.
			Assert.InRange(BKUtils.getSecondsSince2010() - ProfileManager.getData(ProfileData.missionSkipedDateSeconds), 0, 2);
			Assert.False(Play.Covered(game));
		}

		/// <summary>One free skip a day; until the day is over the skip popup offers to pay.</summary>
		[Theory]
		[InlineData(86398, true)]
		[InlineData(86400, false)]
		public void AfterASkipTheNextIsFreeOnlyADayLater(int secondsAgo, bool coolingDown)
		{
			TestGame game = Player();
			// The free skip returns once 86400 s have passed: a skip 86398 s ago still offers only
			// the paid onSkip, while one 86400 s ago gives the free popup.
			ProfileManager.setData(ProfileData.missionSkipedDateSeconds, BKUtils.getSecondsSince2010() - secondsAgo);
			string screen = game.Run("click onClickMissions", "click skipButton2");
			Assert.Equal(coolingDown, screen.Contains("button onSkip"));
			Assert.Equal(!coolingDown, screen.Contains("popup: " + Localization.Get("ctRewardSkipMission")));
		}

		[Theory]
		[InlineData(MissionManager.BANANAS_TO_SKIP_MISSION, true)]
		[InlineData(MissionManager.BANANAS_TO_SKIP_MISSION - 1, false)]
		public void DuringTheWaitASkipCostsBananasAndIsRefusedWhenShort(int bananas, bool skipped)
		{
			TestGame game = Player();
			// A skip made just now keeps the free skip unavailable, so skipButton3 leads to the
			// paid skip.
			ProfileManager.setData(ProfileData.missionSkipedDateSeconds, BKUtils.getSecondsSince2010());
			// Adds or removes bananas so that the balance is exactly the tested amount.
			ShopManager.Instance.addBananas(bananas - ShopManager.Instance.currentBananas());
			string screen = game.Run("click onClickMissions", "click skipButton3", "click onSkip", "wait 1");
			Assert.Equal(skipped, Find(Missions.ReachMetersA).isFinnished());
			// Having exactly the price pays it down to 0 and finishes ReachMetersA; one banana
			// fewer gives the not-enough popup and leaves the balance untouched.
			Assert.Equal(skipped ? 0 : bananas, ShopManager.Instance.currentBananas());
			Assert.Equal(!skipped, screen.Contains("popup: " + Localization.Get("txtNotEnoughBananasSkip")));
		}
	}
}
