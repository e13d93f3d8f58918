/*
 * Keeps the game's mission catalogue and the three missions the player currently has, and moves
 * missions through their statuses as they are won. initMissions fills a shared static list once,
 * and a second list that references just the plain CumulativeMission entries of the same objects.
 * getCurrentMissions refreshes the three slots in order: slot 0 takes a cumulative mission found
 * by wrapping from a pointer saved in the profile, and the other slots take the first available
 * regular mission in registration order. A mission is skipped while it, or for a grouped mission
 * one of its group, is in a slot. winMission flips a slot's mission to NotResolved, and the
 * temp-value methods at the end commit or discard cumulative progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager
{
	/// <summary>
	/// Families of related missions for isMissionCurrentlySelected. A mission whose
	/// isGroup(Group.NONE) is false can be skipped while a slot holds a mission whose _group it
	/// matches, so one step of a chain such as the GROUP3 distance missions is offered at a time.
	/// NONE means the mission blocks only itself.
	/// </summary>
	public enum Group
	{
		NONE = 0,
		/// <summary>
		/// The explicit 1 keeps NONE at 0; each later member is one more than the one before it, so
		/// GROUP34 is 34.
		/// </summary>
		GROUP1 = 1,
		GROUP2,
		GROUP3,
		GROUP4,
		GROUP5,
		GROUP6,
		GROUP7,
		GROUP8,
		GROUP9,
		GROUP10,
		GROUP11,
		GROUP12,
		GROUP13,
		GROUP14,
		GROUP15,
		GROUP16,
		GROUP17,
		GROUP18,
		GROUP19,
		GROUP20,
		GROUP21,
		GROUP22,
		GROUP23,
		GROUP24,
		GROUP25,
		GROUP26,
		GROUP27,
		GROUP28,
		GROUP29,
		GROUP30,
		GROUP31,
		GROUP32,
		GROUP33,
		GROUP34
	}

	public const int BANANAS_TO_SKIP_MISSION = 500;

	/// <summary>
	/// Every registered mission, in registration order. The 176 is only the starting capacity, and
	/// the list grows past it if more are added. getMission indexes this list and
	/// getNextAvailableMission scans it from index 0, so an earlier entry wins over a later one
	/// that is also available.
	/// </summary>
	public static List<Mission> _missionList = new List<Mission>(176);

	/// <summary>
	/// The plain CumulativeMission entries of _missionList, as the same objects and in the same
	/// relative order. Positions in this list are what the saved cumulativeMissionPointer refers
	/// to.
	/// </summary>
	public static List<CumulativeMission> _cumulativeMissions = new List<CumulativeMission>();

	/// <summary>
	/// The three active slots. Slot 0 only ever receives a cumulative mission, while slots 1 and 2
	/// prefer regular missions. A slot is null when nothing could be found for it.
	/// </summary>
	public static Mission[] _currentMissions = new Mission[3];

	/// <summary>
	/// Adds the mission to the master list and, when its runtime type is exactly CumulativeMission,
	/// to the cumulative list too. The check compares types exactly, so a class derived from
	/// CumulativeMission would go into _missionList only.
	/// </summary>
	private static void registerMission(Mission mission)
	{
		if (mission.GetType() == typeof(CumulativeMission))
		{
			_cumulativeMissions.Add((CumulativeMission)mission);
		}
		_missionList.Add(mission);
	}

	/// <summary>
	/// Builds the catalogue by appending, and nothing here clears either list first. Registration
	/// order matters: it is the priority order for regular slots, and for cumulative missions it
	/// fixes the index that the saved pointer names, so reordering those entries changes which
	/// mission a stored pointer points at.
	/// </summary>
	public static void initMissions()
	{
		registerMission(new Mission(Missions.CollectBananasA, "ctMission1Missions", Group.GROUP1, "BK_01_Collect100Bananas", 100, Stats.GRABBED_BANANAS, 100));
		registerMission(new Mission(Missions.ReachMetersA, "ctMission2Missions", Group.GROUP3, "BK_2_Reach500Meters", 500, Stats.DISTANCE, 200));
		registerMission(new Mission(Missions.AccessCaveA, "ctMission26Missions", Group.GROUP8, "BK_26_EnterThe-Cave1Time", 1, Stats.ACCESS_CAVE, 1, true));
		registerMission(new Mission(Missions.AccessTreetopA, "ctMission3Missions", Group.GROUP7, "BK_3_UsePowerDashWhileHangingOnLiana", 1, Stats.ACCESS_TREETOP, 100));
		// Special mission classes go through the same registerMission. Their runtime type is not
		// exactly CumulativeMission, so they land only in _missionList and are candidates for the
		// regular slots.
		registerMission(new AccessCaveAndTreetop(Missions.AccessCaveAndTreetopA, "ctMission4Missions", Group.GROUP8, "BK_4_ReachTreetopAndCaveArea", 400));
		registerMission(new Mission(Missions.EnterUnderwaterArea, "ctMission72Missions", Group.GROUP19, "BK_70_EnterUnderwaterArea", 1, Stats.ACCESS_UNDERWATER, 1, true));
		registerMission(new Mission(Missions.FlowerJumpsA, "ctMission5Missions", Group.GROUP13, "BK_5_Do5FlowerJumps", 5, Stats.BOUNCES_FLOWER, 150));
		registerMission(new Mission(Missions.HangLianaA, "ctMission6Missions", Group.GROUP14, "BK_6_Ride2Lianas", 2, Stats.GRABBED_ROPES, 50));
		registerMission(new Mission(Missions.ReachMetersB, "ctMission7Missions", Group.GROUP3, "BK_7_Reach1000-Meters", 1000, Stats.DISTANCE, 200));
		registerMission(new Mission(Missions.PowerDashThroughObstaclesA, "ctMission8Missions", Group.GROUP7, "BK_8_PowerDashThrough2Obstacles", 2, Stats.TACKLED_OBSTACLES, 50));
		registerMission(new Mission(Missions.ReachMetersInCaveA, "ctMission9Missions", Group.GROUP4, "BK_9_Reach500MetersInCave", 500, Stats.DISTANCE_CAVE, 200));
		registerMission(new Mission(Missions.RideToucanA, "ctMission10Missions", Group.GROUP15, "BK_10_RideTheToucan", 1, Stats.GRABBED_BIRDS, 100));
		registerMission(new Mission(Missions.CollectBananasB, "ctMission11Missions", Group.GROUP1, "BK_11_Collect150Bananas", 150, Stats.GRABBED_BANANAS, 150));
		registerMission(new Mission(Missions.RideBoar, "ctMission17Missions", Group.GROUP5, "BK_17_RideTheBoarInTheCave", 1, Stats.GRABBED_HOGS, 100));
		// With Group.NONE this entry has no family, so isMissionCurrentlySelected treats it as
		// taken only while this exact object is in a slot.
		registerMission(new CompleteRunUsingHat(Missions.CompleteRunUsingHat, "ctMission75Missions", Group.NONE, "BK_74_CompleteARunUsingAHat", 1, true));
		registerMission(new Mission(Missions.Collect75BananasUnderwater, "ctMission74Missions", Group.GROUP18, "BK_73_Collect75BananasUnderwater", 75, Stats.GRABBED_BANANAS_UNDERWATER, 75));
		registerMission(new Mission(Missions.RideTurtle, "ctMission82Missions", Group.NONE, "BK_81_RideTheTurtle", 1, Stats.GRABBED_TURTLES, 50));
		registerMission(new Mission(Missions.Reach500mUnderwater, "ctMission78Missions", Group.GROUP17, "BK_77_Reach500MetersInUnderwater", 500, Stats.DISTANCE_UNDERWATER, 50));
		registerMission(new AccessCaveOrTreetopA(Missions.AccessCaveOrTreetopA, "ctMission12Missions", Group.GROUP8, "BK_12_EnterCaveOrTreetopArea3Times", 150));
		registerMission(new Mission(Missions.ReachMetersInBeach1, "ctMission137Missions", Group.GROUP24, "ReachMetersBeach1", 500, Stats.DISTANCE_BEACH, 100));
		registerMission(new Mission(Missions.CollectBananasBeach1, "ctMission138Missions", Group.GROUP23, "CollectBananasBeach1", 75, Stats.GRABBED_BANANAS_BEACH, 50));
		registerMission(new Mission(Missions.BounceInTreesA, "ctMission13Missions", Group.NONE, "BK_13_BounceOnTheTopOf8Trees", 8, Stats.BOUNCES_TREETOP, 100));
		registerMission(new Mission(Missions.JumpFrogs1, "ctMission139Missions", Group.GROUP26, "JumpFrogs", 5, Stats.BOUNCES_FROG, 100));
		registerMission(new EnterBeachKongaColada(Missions.EnterBeachKongaColada, "ctMission140Missions", Group.NONE, "EnterBeachKongaColada", 150));
		registerMission(new Mission(Missions.RunUnderCrabs1, "ctMission141Missions", Group.GROUP30, "RunUnderCrabs", 5, Stats.AVOIDED_BELLOW_JUMP_CRAB, 100));
		registerMission(new Mission(Missions.SinkSandCastles1, "ctMission142Missions", Group.NONE, "SinkSandCastle", 3, Stats.COLLISION_WITH_BEACH_CASTLE, 50));
		registerMission(new Mission(Missions.RideToucanForMetersA, "ctMission14Missions", Group.GROUP15, "BK_14_RideTheToucanFor500Meters", 500, Stats.DISTANCE_TOUCAN, 100));
		registerMission(new Mission(Missions.FlowerJumpsB, "ctMission15Missions", Group.GROUP13, "BK_15_Do10FlowerJumps", 10, Stats.BOUNCES_FLOWER, 100));
		registerMission(new CompleteRunUsingNewLeaf(Missions.CompleteRunUsingNewLeaf, "ctMission81Missions", Group.NONE, "BK_80_CompleteARunUsingANewLeaf", 1, true));
		registerMission(new Mission(Missions.JumpOverCrabs1, "ctMission143Missions", Group.GROUP30, "JumpOverCrabs", 3, Stats.AVOIDED_OVER_JUMP_CRAB, 200));
		registerMission(new Swim3Currents(Missions.Swim3Currents, "ctMission73Missions", Group.NONE, "BK_72_SwimThrough3CurrentsInARow", 80));
		registerMission(new Mission(Missions.FallIntoLavaPitA, "ctMission16Missions", Group.NONE, "BK_16_FallIntoALavaPit", 1, Stats.COLLISION_WITH_LAVA, 50));
		registerMission(new Mission(Missions.GetHitByCoconut, "ctMission144Missions", Group.GROUP27, "GetHitByCoconut", 1, Stats.DEATH_BY_BEACH_COCONUT, 50));
		registerMission(new Mission(Missions.AvoidJumpingFrogs1, "ctMission145Missions", Group.GROUP26, "AvoidJumpingFrogs", 5, Stats.AVOIDED_FROGS, 200));
		registerMission(new HitCrabsDash(Missions.HitCrabsDash, "ctMission163Missions", Group.GROUP28, "HitCrabsDash", 3, 100));
		registerMission(new Mission(Missions.JumpConsecutiveFrogs1, "ctMission171Missions", Group.GROUP33, "Jump3FrogsConsecutively", 3, Stats.CONSECUTIVE_FROGS, 75));
		registerMission(new Mission(Missions.Collect150BananasUnderwater, "ctMission83Missions", Group.GROUP18, "BK_82_Collect150BananasUnderwater", 150, Stats.GRABBED_BANANAS_UNDERWATER, 100));
		registerMission(new Mission(Missions.ObstaclesBananaDash60, "ctMission110Missions", Group.NONE, "BK_107_Get60BananasByDestroyingObstaclesWithBananaDash", 60, Stats.GRABBED_BANANAS_DASH, 50));
		registerMission(new Mission(Missions.RideSnake, "ctMission146Missions", Group.GROUP29, "RideSnake", 1, Stats.GRABBED_SNAKES, 50));
		registerMission(new Mission(Missions.CollectBananasBeach2, "ctMission147Missions", Group.GROUP23, "CollectBananasBeach2", 150, Stats.GRABBED_BANANAS_BEACH, 100));
		registerMission(new Mission(Missions.HangLianaB, "ctMission18Missions", Group.GROUP14, "BK_18_Ride5Lianas", 5, Stats.GRABBED_ROPES, 100));
		registerMission(new Mission(Missions.DestroyBoarBlocksA, "ctMission19Missions", Group.GROUP10, "BK_19_Destroy10BoarBlocksInTheCave", 10, Stats.COLLISION_WITH_HOG_ROCKS, 50));
		registerMission(new Mission(Missions.Hit3OrLessEnemiesRidingTurtle, "ctMission106Missions", Group.GROUP22, "BK_103_Hit3EnemiedOrLessWhileRidingTheTurtle", 20, Stats.TURTLE_COLLISION_WITH_OBSTACLE, 80));
		registerMission(new Mission(Missions.ReachMetersC, "ctMission20Missions", Group.GROUP3, "BK_20_Reach1500Meters", 1500, Stats.DISTANCE, 150));
		registerMission(new PowerDashInAllAreas(Missions.PowerDashInAllAreas, "ctMission21Missions", Group.NONE, "BK_21_PowerDash-1xOrMoreInAll3Areas", 200));
		registerMission(new Mission(Missions.RunThroughSpiderwebsA, "ctMission22Missions", Group.GROUP16, "BK_22_RunThrough5Spiderwebs", 5, Stats.COLLISION_WITH_WEBS, 50));
		registerMission(new RideSnakeAndBoar(Missions.RideSnakeAndBoar, "ctMission150Missions", Group.GROUP29, "RideSnakeAndBoar", 150));
		registerMission(new RideSnakeAndTurtleBeach(Missions.RideSnakeAndTurtleBeach, "ctMission151Missions", Group.GROUP29, "RideSnakeAndTurtle", 150));
		registerMission(new StaySameRope(Missions.StaySameRope, "ctMission152Missions", Group.GROUP29, "StaySameRope", 50, 75));
		registerMission(new Mission(Missions.StartWithFullPowerBar, "ctMission23Missions", Group.GROUP6, "BK_23_StartWithAFullPowerBar", 1, Stats.USED_FULL_POWER_BAR, 1, true));
		registerMission(new Mission(Missions.ReachMetersInCaveB, "ctMission24Missions", Group.GROUP4, "BK_24_Reach1000MetersInTheCave", 1000, Stats.DISTANCE_CAVE, 250));
		registerMission(new Mission(Missions.OpenTreasureChest, "ctMission86Missions", Group.NONE, "BK_84_OpenATreasureChest", 1, Stats.COLLISION_WITH_TREASURE, 1, true));
		registerMission(new Mission(Missions.Make10EnemiesHitCrocodile, "ctMission96Missions", Group.NONE, "BK_93_Make10EnemiesHitTheCrocodileUnderwater", 5, Stats.CROCODILE_COLLISION_WITH_OBSTACLE, 200));
		registerMission(new Mission(Missions.PassCurrentWithPiranha, "ctMission97Missions", Group.GROUP20, "BK_94_PassACurrentTogetherWithAPiranha", 1, Stats.COLLISION_WITH_STREAMS_WITH_PIRANHA, 50));
		registerMission(new Mission(Missions.Reach1000mUnderwater, "ctMission79Missions", Group.GROUP17, "BK_78_Reach1000MetersInUnderwater", 1000, Stats.DISTANCE_UNDERWATER, 75));
		registerMission(new Mission(Missions.VisitBeach, "ctMission168Missions", Group.NONE, "VisitBeachTwice", 2, Stats.VISIT_BEACH_TIMES, 100));
		registerMission(new Mission(Missions.ReachMetersBeach2, "ctMission153Missions", Group.GROUP24, "ReachMetersBeach2", 1000, Stats.DISTANCE_BEACH, 200));
		registerMission(new Mission(Missions.CollectBananasBeach3, "ctMission154Missions", Group.GROUP23, "CollectBananasBeach3", 300, Stats.GRABBED_BANANAS_BEACH, 150));
		registerMission(new Mission(Missions.CollectBananasC, "ctMission25Missions", Group.GROUP1, "BK_25_Collect200Bananas", 200, Stats.GRABBED_BANANAS, 100));
		registerMission(new Mission(Missions.Revive, "ctMission27Missions", Group.NONE, "BK_27_ReviveOneTime", 1, Stats.USED_ONE_UP, 500));
		registerMission(new Mission(Missions.CollectBalloons1, "ctMission155Missions", Group.GROUP25, "CollectBalloons1", 1, Stats.COLLISION_WITH_BALLOON, 100));
		registerMission(new Mission(Missions.CollectBananasSnake1, "ctMission156Missions", Group.GROUP29, "CollectBananasSnake", 50, Stats.GRABBED_BANANAS_SNAKE, 200));
		registerMission(new Mission(Missions.EnterUnderwater2Times, "ctMission85Missions", Group.GROUP19, "BK_71_EnterTheUnderwater2Times", 2, Stats.ACCESS_UNDERWATER, 250));
		registerMission(new Mission(Missions.CollectRainbowA, "ctMission28Missions", Group.GROUP2, "BK_28_Collect5RainbowBananas", 5, Stats.GRABBED_RAINBOW_BANANAS, 200));
		registerMission(new DontPowerDash(Missions.DontPowerDashA, "ctMission29Missions", Group.NONE, "BK_29_DontUse-PowerDashFor-500Meters", 500, 50));
		registerMission(new Mission(Missions.GlideNewlyLead500m, "ctMission105Missions", Group.NONE, "BK_102_GlideWithNewlyPurchasedLeaf-ParachuteFor500MetersInASingleRun", 500, Stats.DISTANCE_WITH_NEW_PARACHUTE, 1, true));
		registerMission(new CollectBalloonsInARow(Missions.CollectBalloonsInARow, "ctMission158Missions", Group.GROUP25, "CollectBalloons2", 3, 100));
		registerMission(new RunIntoPiranhaBlowfishSquidOrder(Missions.RunIntoPiranhaBlowfishSquidOrder, "ctMission92Missions", Group.NONE, "BK_89_RunIntoAPiranhaBlowfishAndSquidInTheExactSameOrder", 300));
		registerMission(new PassCurrentHitObstacle(Missions.PassCurrentHitObstacle, "ctMission102Missions", Group.NONE, "BK_99_PassACurrentThenHitAnObstacleAndPassTheNextCurrentWithoutMissingOne", 100));
		registerMission(new Mission(Missions.RideSnakeTwice, "ctMission159Missions", Group.GROUP29, "RideSnakeTwice", 2, Stats.GRABBED_SNAKES, 75));
		registerMission(new Mission(Missions.RideSnakeMeters1, "ctMission169Missions", Group.GROUP32, "RideSnake200", 200, Stats.DISTANCE_SNAKE, 100));
		registerMission(new NeverTouchGround(Missions.NeverTouchGround, "ctMission103Missions", Group.NONE, "BK_100_NeverTouchTheGroundWhilePassingOneUnderwaterSection", 80));
		registerMission(new Mission(Missions.RideToucanForMetersB, "ctMission30Missions", Group.GROUP15, "BK_30_RideTheToucanFor500Meters", 1000, Stats.DISTANCE_TOUCAN, 200));
		registerMission(new DontCollectBanana(Missions.DontCollectA, "ctMission31Missions", Group.NONE, "BK_31_DontCollectBananasFor300Meters", 300, 100));
		registerMission(new Mission(Missions.ReachMetersInCaveC, "ctMission32Missions", Group.GROUP4, "BK_32_Reach1500MetersInTheCave", 1500, Stats.DISTANCE_CAVE, 400));
		registerMission(new DontBumpObstaclesBeach(Missions.DontBumpObstaclesBeach1, "ctMission161Missions", Group.GROUP24, "DontBumpObstaclesBeach1", 500, 300));
		registerMission(new StartWithPowerDash(Missions.StartWithPowerDash, "ctMission33Missions", Group.GROUP6, "BK_33_StartWithAPowerDash", 300));
		registerMission(new BreakCoconutsDash(Missions.BreakCoconutsDash, "ctMission162Missions", Group.GROUP27, "BreakCoconutsDash", 2, 100));
		registerMission(new Mission(Missions.DestroyDinosaurSkullA, "ctMission34Missions", Group.GROUP9, "BK_34_Destroy1DinosaurSkulls", 1, Stats.COLLISION_WITH_DINOSAURS, 50));
		registerMission(new UseDivingEquipmentUnderwater(Missions.UseDivingEquipmentUnderwater, "ctMission93Missions", Group.NONE, "BK_90_UseTheDivingEquipmentAndEnterUnderwaterArea", 1, true));
		registerMission(new Mission(Missions.RideBoarForMetersA, "ctMission35Missions", Group.GROUP5, "BK_35_RideTheBoarFor500Meters", 500, Stats.DISTANCE_HOG, 50));
		registerMission(new Mission(Missions.DestroyBananaRockA, "ctMission36Missions", Group.GROUP11, "BK_36_Destroy1BananaRockInTheCave", 1, Stats.COLLISION_WITH_BANANA_ROCKS, 100));
		registerMission(new Mission(Missions.Knockover50ObstaclesRidingTurtle, "ctMission88Missions", Group.GROUP22, "BK_86_KnockOver50ObstaclesWhileRidingTheTurtle", 40, Stats.TURTLE_COLLISION_WITH_OBSTACLE, 150));
		registerMission(new DontHitEnemyUnderwater(Missions.DontHitEnemy500mUnderwater, "ctMission108Missions", Group.GROUP21, "BK_105_DontGetHitByTheEnemyfor500mInUnderwater", 500, 100));
		registerMission(new RideSnakeBoarTurtle(Missions.RideSnakeBoarTurtle, "ctMission160Missions", Group.GROUP29, "RideSnakeBoarTurtle", 1, true));
		registerMission(new Mission(Missions.Reach3000mUnderwater, "ctMission80Missions", Group.GROUP17, "BK_79_Reach3000MetersInUnderwater", 2000, Stats.DISTANCE_UNDERWATER, 300));
		registerMission(new Mission(Missions.PowerDashThroughObstaclesB, "ctMission37Missions", Group.GROUP7, "BK_37_PowerDashThrough5Obstacles", 5, Stats.TACKLED_OBSTACLES, 200));
		registerMission(new Mission(Missions.Swim8Current, "ctMission77Missions", Group.NONE, "BK_76_SwimThrough8CurrentsInUnderwaterArea", 8, Stats.GRABBED_STREAMS, 800));
		registerMission(new SkipOnePickSecondSnake(Missions.SkipOnePickSecondSnake, "ctMission173Missions", Group.NONE, "SkipOneSnake", 200));
		registerMission(new Mission(Missions.GlideSnakeMeters1, "ctMission174Missions", Group.GROUP34, "Glide50whitSnake.", 50, Stats.DISTANCE_GLIDE_SNAKE, 120));
		registerMission(new Mission(Missions.JumpConsecutiveFrogs2, "ctMission172Missions", Group.GROUP33, "Jump5FrogsConsecutively", 5, Stats.CONSECUTIVE_FROGS, 150));
		registerMission(new Electrocuted3Times(Missions.Electrocuted3Times, "ctMission101Missions", Group.NONE, "BK_98_GetElectrocuted3TimesInARowWhileUnderwater", 500));
		registerMission(new Mission(Missions.RideBoarForMetersB, "ctMission39Missions", Group.GROUP5, "BK_39_RideTheBoarFor1000Meters", 1000, Stats.DISTANCE_HOG, 200));
		registerMission(new Mission(Missions.BounceInWaterA, "ctMission40Missions", Group.NONE, "BK_40_UseWaterBounceAbility-2Times", 2, Stats.BOUNCES_WATER, 1, true));
		registerMission(new Mission(Missions.DestroyDinosaurSkullB, "ctMission41Missions", Group.GROUP9, "BK_41_Destroy3DinosaurSkulls", 3, Stats.COLLISION_WITH_DINOSAURS, 150));
		registerMission(new Mission(Missions.UseSimpleBoost, "ctMission42Missions", Group.NONE, "BK_42_StartWithA-Leopard", 1, Stats.USED_ANY_CHEETAH_BOOST, 1, true));
		registerMission(new RunCaveHat(Missions.Run1000CaveHat, "ctMission95Missions", Group.NONE, "BK_92_Run1000mTroughTheCaveWearingTheMinerHat", 1000, 300));
		registerMission(new Mission(Missions.ReachMetersInCaveD, "ctMission43Missions", Group.GROUP4, "BK_43_Reach2000MetersInTheCave", 2000, Stats.DISTANCE_CAVE, 600));
		registerMission(new Mission(Missions.RideSnakeMeters2, "ctMission170Missions", Group.GROUP32, "RideSnake500", 500, Stats.DISTANCE_SNAKE, 200));
		registerMission(new Mission(Missions.GlideSnakeMeters2, "ctMission175Missions", Group.GROUP34, "Glide100whitSnake.", 100, Stats.DISTANCE_GLIDE_SNAKE, 150));
		registerMission(new Mission(Missions.PowerDashA, "ctMission44Missions", Group.GROUP7, "BK_44_PowerDash10Times", 10, Stats.USED_POWER_DASHES, 150));
		registerMission(new Mission(Missions.DestroyStalagtitesA, "ctMission45Missions", Group.GROUP12, "BK_45_Destroy1Stalactite", 1, Stats.COLLISION_WITH_STALACTITAS, 50));
		registerMission(new CollectBananaDoubleBananas(Missions.Collect1000BananaDoubleBananas, "ctMission87Missions", Group.NONE, "BK_85_Collect1000BananasUsingDoubleBananaUtility", 1000, 800));
		registerMission(new Mission(Missions.RunThroughSpiderwebsB, "ctMission46Missions", Group.GROUP16, "BK_46_RunThrough10Spiderwebs", 10, Stats.COLLISION_WITH_WEBS, 100));
		registerMission(new Mission(Missions.PowerDashB, "ctMission47Missions", Group.GROUP7, "BK_47_PowerDash15Times", 15, Stats.USED_POWER_DASHES, 400));
		registerMission(new Mission(Missions.DestroyStalagtitesB, "ctMission48Missions", Group.GROUP12, "BK_48_Destroy3Stalactite", 3, Stats.COLLISION_WITH_STALACTITAS, 150));
		registerMission(new Mission(Missions.Pass2CurrentWithPiranha, "ctMission98Missions", Group.GROUP20, "BK_95_Pass2CurrentTogetherWithAPiranha", 2, Stats.COLLISION_WITH_STREAMS_WITH_PIRANHA, 100));
		registerMission(new Mission(Missions.ReachMetersD, "ctMission49Missions", Group.GROUP3, "BK_49_Reach2000Meters", 2000, Stats.DISTANCE, 250));
		registerMission(new Mission(Missions.DestroyDinosaurSkullC, "ctMission50Missions", Group.GROUP9, "BK_50_Destroy5DinosaurSkulls", 5, Stats.COLLISION_WITH_DINOSAURS, 350));
		registerMission(new Mission(Missions.AccessCaveB, "ctMission51Missions", Group.GROUP8, "BK_51_EnterThe-Cave2Time", 2, Stats.ACCESS_CAVE, 150));
		registerMission(new Mission(Missions.SwipeDown20Times, "ctMission104Missions", Group.NONE, "BK_101_DashDownwards20TimesWhilePassingAnUnderwaterSection", 20, Stats.SWIPEDOWN_UNDERWATER, 80));
		registerMission(new Mission(Missions.DestroyBananaRockB, "ctMission52Missions", Group.GROUP11, "BK_52_Destroy3BananaRocksInTheCave", 3, Stats.COLLISION_WITH_BANANA_ROCKS, 500));
		registerMission(new Mission(Missions.BounceOnGiraffeA, "ctMission53Missions", Group.NONE, "BK_53_BounceTheGiraffe3Times", 3, Stats.BOUNCES_GIRAFFE, 1, true));
		registerMission(new UseAllPowerUps(Missions.UseAllPowerUps, "ctMission38Missions", Group.NONE, "BK_38_UseAllPowerUpsAsSeenInTheShopOnce", 800));
		registerMission(new RunIntoBatBarrelSpiderWeb(Missions.RunIntoBatBarrelSpiderWeb, "ctMission54Missions", Group.NONE, "BK_54_RunIntoBarrelSpiderwebAndBat", 150));
		registerMission(new Mission(Missions.DestroyStalagtitesC, "ctMission55Missions", Group.GROUP12, "BK_55_Destroy5Stalactite", 5, Stats.COLLISION_WITH_STALACTITAS, 250));
		registerMission(new RunJungleHat(Missions.Run2000JungleHat, "ctMission94Missions", Group.NONE, "BK_91_Run2000mThroughTheJungleWearingAHat", 2000, 300));
		registerMission(new Mission(Missions.ReachMetersE, "ctMission56Missions", Group.GROUP3, "BK_56_Reach2500Meters", 2500, Stats.DISTANCE, 350));
		registerMission(new Mission(Missions.HighFlowerJumpsA, "ctMission57Missions", Group.GROUP13, "BK_57_Make5FlowerHighJumps", 5, Stats.BOUNCES_FLOWER_HIGH, 100));
		registerMission(new Mission(Missions.RideToucanB, "ctMission58Missions", Group.GROUP15, "BK_58_RideTheToucan2Times", 2, Stats.GRABBED_BIRDS, 250));
		registerMission(new DontBumpObstaclesBeach(Missions.DontBumpObstaclesBeach2, "ctMission164Missions", Group.NONE, "DontBumpObstaclesBeach2", 1000, 500));
		registerMission(new Mission(Missions.DestroyBoarBlocksB, "ctMission59Missions", Group.GROUP10, "BK_59_Destroy30BoarBlocksInTheCave", 30, Stats.COLLISION_WITH_HOG_ROCKS, 500));
		registerMission(new ReachTreetopCaveUnderwater(Missions.ReachTreetopCaveUnderwater, "ctMission76Missions", Group.NONE, "BK_75_ReachTreetopCaveAndUnderwaterArea", 600));
		registerMission(new Mission(Missions.ReachMetersBeach3, "ctMission165Missions", Group.GROUP24, "ReachMetersBeach3", 2500, Stats.DISTANCE_BEACH, 500));
		registerMission(new CoconutFrogCrab(Missions.CoconutFrogCrab, "ctMission166Missions", Group.NONE, "CoconutFrogCrab", 250));
		registerMission(new HangLianaInARow(Missions.HangLianaInARowA, "ctMission60Missions", Group.GROUP14, "BK_60_Ride-3LianasIn-ARow", 3, 100));
		registerMission(new Mission(Missions.AccessCaveC, "ctMission61Missions", Group.GROUP8, "BK_61_EnterThe-Cave3Time", 3, Stats.ACCESS_CAVE, 600));
		registerMission(new Mission(Missions.CollectBalloons2, "ctMission167Missions", Group.GROUP25, "CollectBalloons3", 5, Stats.COLLISION_WITH_BALLOON, 1, true));
		registerMission(new Mission(Missions.HangLianaC, "ctMission62Missions", Group.GROUP14, "BK_62_Ride10Lianas", 10, Stats.GRABBED_ROPES, 300));
		registerMission(new Mission(Missions.Collect300BananasUnderwater, "ctMission84Missions", Group.GROUP18, "BK_83_Collect300BananasUnderwater", 300, Stats.GRABBED_BANANAS_UNDERWATER, 250));
		registerMission(new Mission(Missions.CollectRainbowB, "ctMission63Missions", Group.GROUP2, "BK_63_Collect10RainbowBananas", 10, Stats.GRABBED_RAINBOW_BANANAS, 500));
		registerMission(new DestroyBoarBlocksInRow(Missions.DestroyBoarBlocksInRowA, "ctMission64Missions", Group.GROUP10, "BK_64_Destroy10-BoarBlocksInARow", 10, 100));
		registerMission(new Mission(Missions.CollectBananasD, "ctMission65Missions", Group.GROUP1, "BK_65_Collect300Bananas", 300, Stats.GRABBED_BANANAS, 200));
		registerMission(new DontCollectBananaUnderwater(Missions.DontCollectBananasUnderwater, "ctMission89Missions", Group.NONE, "BK_87_DontCollectBananasInUnderwaterFor100Meters", 100, 100));
		registerMission(new Mission(Missions.DestroyBananaRockC, "ctMission66Missions", Group.GROUP11, "BK_66_Destroy5BananaRocksInTheCave", 5, Stats.COLLISION_WITH_BANANA_ROCKS, 800));
		registerMission(new Mission(Missions.ReachMetersF, "ctMission67Missions", Group.GROUP3, "BK_67_Reach3000-Meters", 3000, Stats.DISTANCE, 500));
		registerMission(new Mission(Missions.CollectBananasE, "ctMission68Missions", Group.GROUP1, "BK_69_Collect1000Bananas", 1000, Stats.GRABBED_BANANAS, 800));
		registerMission(new Mission(Missions.ReachMetersG, "ctMission69Missions", Group.GROUP3, "BK_68_Reach5000-Meters", 5000, Stats.DISTANCE, 800));
		registerMission(new Mission(Missions.Pass3CurrentWithPiranha, "ctMission99Missions", Group.GROUP20, "BK_96_Pass3CurrentsTogetherWithAPiranha", 3, Stats.COLLISION_WITH_STREAMS_WITH_PIRANHA, 250));
		registerMission(new DontHitEnemyUnderwater(Missions.DontHitEnemy1000mUnderwater, "ctMission109Missions", Group.GROUP21, "BK_106_DontGetHitByAnEnemyFor1000mInUnderwater", 1000, 500));
		registerMission(new Mission(Missions.Collect2000Bananas, "ctMission91Missions", Group.GROUP1, "BK_88_Collect2000Bananas", 2000, Stats.GRABBED_BANANAS, 500));
		registerMission(new DodgeEnemiesUnderwater(Missions.DofgeEnemiesUnderwater, "ctMission100Missions", Group.NONE, "BK_97_DodgeAllEnemiesWhileUnderwaterAndOnlyGetBittenByTheCrocodile", 500));
		// From here on each entry is exactly CumulativeMission, so each also lands in
		// _cumulativeMissions. CumulativeMission1 sits at index 0 and CumulativeMission31 at index
		// 30. Each gets its own ProfileData counter and has no Group argument.
		registerMission(new CumulativeMission(Missions.CumulativeMission1, "ctCumulativeMission1", "RunMeters", 300, Stats.DISTANCE, ProfileData.cumulativeMissionCounter1));
		registerMission(new CumulativeMission(Missions.CumulativeMission2, "ctCumulativeMission2", "EatBananas", 300, Stats.GRABBED_BANANAS, ProfileData.cumulativeMissionCounter2));
		registerMission(new CumulativeMission(Missions.CumulativeMission3, "ctCumulativeMission3", "RunMeters", 1000, Stats.DISTANCE, ProfileData.cumulativeMissionCounter3));
		registerMission(new CumulativeMission(Missions.CumulativeMission4, "ctCumulativeMission4", "EnterCave", 10, Stats.ACCESS_CAVE, ProfileData.cumulativeMissionCounter4));
		registerMission(new CumulativeMission(Missions.CumulativeMission5, "ctCumulativeMission5", "EnterUnderwater", 10, Stats.ACCESS_UNDERWATER, ProfileData.cumulativeMissionCounter5));
		registerMission(new CumulativeMission(Missions.CumulativeMission6, "ctCumulativeMission6", "Beach", 5, Stats.ACCESS_BEACH, ProfileData.cumulativeMissionCounter6));
		registerMission(new CumulativeMission(Missions.CumulativeMission7, "ctCumulativeMission7", "EnterTreetop", 15, Stats.ACCESS_TREETOP, ProfileData.cumulativeMissionCounter7));
		registerMission(new CumulativeMission(Missions.CumulativeMission8, "ctCumulativeMission8", "metersTreetop", 6000, Stats.DISTANCE_TREETOP, ProfileData.cumulativeMissionCounter8));
		registerMission(new CumulativeMission(Missions.CumulativeMission9, "ctCumulativeMission9", "metersbeach", 5000, Stats.DISTANCE_BEACH, ProfileData.cumulativeMissionCounter9));
		registerMission(new CumulativeMission(Missions.CumulativeMission10, "ctCumulativeMission10", "meterjungle", 10000, Stats.DISTANCE_JUNGLE, ProfileData.cumulativeMissionCounter10));
		registerMission(new CumulativeMission(Missions.CumulativeMission11, "ctCumulativeMission11", "metersunderwater", 7000, Stats.DISTANCE_UNDERWATER, ProfileData.cumulativeMissionCounter11));
		registerMission(new CumulativeMission(Missions.CumulativeMission12, "ctCumulativeMission12", "metersCave", 5000, Stats.DISTANCE_CAVE, ProfileData.cumulativeMissionCounter12));
		registerMission(new CumulativeMission(Missions.CumulativeMission13, "ctCumulativeMission13", "Glide", 1000, Stats.DISTANCE_GLIDE, ProfileData.cumulativeMissionCounter13));
		registerMission(new CumulativeMission(Missions.CumulativeMission14, "ctCumulativeMission14", "bananasunderwater", 500, Stats.GRABBED_BANANAS_UNDERWATER, ProfileData.cumulativeMissionCounter14));
		registerMission(new CumulativeMission(Missions.CumulativeMission15, "ctCumulativeMission15", "bananasbeach", 300, Stats.GRABBED_BANANAS_BEACH, ProfileData.cumulativeMissionCounter15));
		registerMission(new CumulativeMission(Missions.CumulativeMission16, "ctCumulativeMission16", "bananajungle", 1000, Stats.GRABBED_BANANAS_JUNGLE, ProfileData.cumulativeMissionCounter16));
		registerMission(new CumulativeMission(Missions.CumulativeMission17, "ctCumulativeMission17", "bananascave", 800, Stats.GRABBED_BANANAS_CAVE, ProfileData.cumulativeMissionCounter17));
		registerMission(new CumulativeMission(Missions.CumulativeMission18, "ctCumulativeMission18", "bananasTreetop", 400, Stats.GRABBED_BANANAS_TREETOP, ProfileData.cumulativeMissionCounter18));
		registerMission(new CumulativeMission(Missions.CumulativeMission19, "ctCumulativeMission19", "RainbowBananas", 20, Stats.GRABBED_RAINBOW_BANANAS, ProfileData.cumulativeMissionCounter19));
		registerMission(new CumulativeMission(Missions.CumulativeMission20, "ctCumulativeMission20", "Vines", 30, Stats.GRABBED_ROPES, ProfileData.cumulativeMissionCounter20));
		registerMission(new CumulativeMission(Missions.CumulativeMission21, "ctCumulativeMission21", "RideToucan", 10, Stats.GRABBED_BIRDS, ProfileData.cumulativeMissionCounter21));
		registerMission(new CumulativeMission(Missions.CumulativeMission22, "ctCumulativeMission22", "RideCanopy", 5, Stats.GRABBED_SNAKES, ProfileData.cumulativeMissionCounter22));
		registerMission(new CumulativeMission(Missions.CumulativeMission23, "ctCumulativeMission23", "RideBoar", 5, Stats.GRABBED_HOGS, ProfileData.cumulativeMissionCounter23));
		registerMission(new CumulativeMission(Missions.CumulativeMission24, "ctCumulativeMission24", "RideTourtle1 copy", 5, Stats.GRABBED_TURTLES, ProfileData.cumulativeMissionCounter24));
		registerMission(new CumulativeMission(Missions.CumulativeMission25, "ctCumulativeMission25", "DestroyObstaclesPowerDash", 30, Stats.TACKLED_OBSTACLES, ProfileData.cumulativeMissionCounter25));
		registerMission(new CumulativeMission(Missions.CumulativeMission26, "ctCumulativeMission26", "PopBallons", 10, Stats.COLLISION_WITH_BALLOON, ProfileData.cumulativeMissionCounter26));
		registerMission(new CumulativeMission(Missions.CumulativeMission27, "ctCumulativeMission27", "BounceGiraffe", 20, Stats.BOUNCES_GIRAFFE, ProfileData.cumulativeMissionCounter27));
		registerMission(new CumulativeMission(Missions.CumulativeMission28, "ctCumulativeMission28", "BounceFlower", 40, Stats.BOUNCES_FLOWER, ProfileData.cumulativeMissionCounter28));
		registerMission(new CumulativeMission(Missions.CumulativeMission29, "ctCumulativeMission29", "BounceFrog", 40, Stats.BOUNCES_FROG, ProfileData.cumulativeMissionCounter29));
		registerMission(new CumulativeMission(Missions.CumulativeMission30, "ctCumulativeMission30", "Bouncetreetop", 80, Stats.BOUNCES_TREETOP, ProfileData.cumulativeMissionCounter30));
		registerMission(new CumulativeMission(Missions.CumulativeMission31, "ctCumulativeMission31", "UsePowerDash", 70, Stats.USED_POWER_DASHES, ProfileData.cumulativeMissionCounter31));
	}

	/// <summary>
	/// Maps the stored pointer onto a valid index of _cumulativeMissions. For example, with 31
	/// cumulative missions a stored 33 gives 2.
	/// </summary>
	private static int getCumulativeMissionPointer()
	{
		// Needs initMissions to have run first; with an empty cumulative list the % 0 throws
		// DivideByZeroException.
		return ProfileManager.getData(ProfileData.cumulativeMissionPointer) % _cumulativeMissions.Count;
	}

	public static int getMissionsCount()
	{
		return _missionList.Count;
	}

	public static int getCumulativeMissionCount()
	{
		return _cumulativeMissions.Count;
	}

	/// <summary>
	/// Plain List indexer: an index outside 0 to Count - 1 throws ArgumentOutOfRangeException.
	/// </summary>
	public static Mission getMission(int index)
	{
		return _missionList[index];
	}

	public static CumulativeMission getCumulativeMission(int index)
	{
		return _cumulativeMissions[index];
	}

	/// <summary>
	/// Marks the slotted mission with the given Missions id as won. It searches only the three
	/// current slots, so a mission that is not in a slot cannot be won through this call.
	/// </summary>
	public static void winMission(Missions index, bool showPopup = true)
	{
		for (int i = 0; i < _currentMissions.Length; i++)
		{
			Mission mission = _currentMissions[i];
			if (mission != null)
			{
				// Only the first time counts: a NotActive match is switched to NotResolved, which
				// isAnyMissionCompleted reads as a finished mission. The popup is shown before the
				// status changes, and the profile is saved so the win persists.
				if (mission._missionIndex == index && mission._status == MissionStatus.NotActive)
				{
					if (showPopup)
					{
						Singleton<GuiController>.Instance.showMissionPopup(mission);
					}
					mission._status = MissionStatus.NotResolved;
					// statusChanged flags the new status for whatever code reads that field.
					mission.statusChanged = true;
					ProfileManager.saveData(false);
					return;
				}
				// A mission that is already NotResolved ends the search quietly, so winning it
				// twice neither saves again nor logs. A match in any other status falls through,
				// and the loop keeps looking and then logs.
				if (mission._missionIndex == index && mission._status == MissionStatus.NotResolved)
				{
					return;
				}
			}
		}
		// Reached when no slot matched, when a slot was null, or when the match had a status other
		// than the two handled above.
		Debug.Log("MissionManager: No mission matched the given index (" + index + ").");
	}

	/// <summary>
	/// True when at least one slotted mission is NotResolved, meaning it was won through winMission
	/// and that status has not changed since. Null slots are ignored.
	/// </summary>
	public static bool isAnyMissionCompleted()
	{
		for (int i = 0; i < _currentMissions.Length; i++)
		{
			Mission mission = _currentMissions[i];
			if (mission != null && mission._status == MissionStatus.NotResolved)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Calls getCurrentMissions with its default refresh of true. The slots are therefore re-picked
	/// first, and reset() runs on the newly chosen missions, not on the ones held before the call.
	/// </summary>
	public static void resetCurrentMissions()
	{
		// Every slot has to be filled after the refresh; a null slot would make mission.reset()
		// throw NullReferenceException.
		foreach (Mission mission in getCurrentMissions())
		{
			mission.reset();
		}
	}

	/// <summary>
	/// A mission counts as selected when it is the very object in a slot, or when it has a group
	/// and isGroup matches the slotted mission's _group. For example, while ReachMetersA (GROUP3)
	/// is in a slot, ReachMetersB (also GROUP3) is passed over when the slots are filled.
	/// </summary>
	public static bool isMissionCurrentlySelected(Mission mission)
	{
		for (int i = 0; i < _currentMissions.Length; i++)
		{
			Mission slotMission = _currentMissions[i];
			// The null check on slotMission comes first, so empty slots never reach the group
			// comparison.
			if (slotMission != null && (mission == slotMission || (!mission.isGroup(Group.NONE) && mission.isGroup(slotMission._group))))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the first mission in registration order that is not exactly a CumulativeMission, is
	/// available by its own rule, and is not blocked by a slot. It returns null when none qualify.
	/// </summary>
	public static Mission getNextAvailableMission()
	{
		for (int i = 0; i < _missionList.Count; i++)
		{
			Mission mission = getMission(i);
			// The exact-type test keeps cumulative missions out of the regular search; they are
			// only reached through the pointer-based search below.
			if (mission.GetType() != typeof(CumulativeMission) && mission.isAvailable() && !isMissionCurrentlySelected(mission))
			{
				return mission;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the cumulative list once, starting at the saved pointer and wrapping. With 31 missions
	/// and pointer 29 it tries 29, 30, 0, 1 and so on up to 28. It returns the first available,
	/// unselected one, or null after a full lap. The saved pointer itself is not changed here.
	/// </summary>
	public static CumulativeMission getNextAvailableCumulativeMission()
	{
		int pointer = getCumulativeMissionPointer();
		for (int i = 0; i < _cumulativeMissions.Count; i++)
		{
			// Taking pointer modulo the count on every step is what makes the walk wrap past the
			// last index back to 0.
			CumulativeMission cumulativeMission = getCumulativeMission(pointer % _cumulativeMissions.Count);
			if (cumulativeMission.isAvailable() && !isMissionCurrentlySelected(cumulativeMission))
			{
				return cumulativeMission;
			}
			pointer++;
		}
		return null;
	}

	/// <summary>
	/// Fills one slot. Slot 0 is reserved for a cumulative mission; slots 1 and 2 take a regular
	/// mission and fall back to a cumulative one only when no regular mission is available. If
	/// nothing is found, the slot is left as it was, which after getCurrentMissions has cleared it
	/// means null. The previous occupant is not unregistered here.
	/// </summary>
	public static void setNextCurrentMissionForIndex(int currentMissionIndex)
	{
		bool isCumulativeSlot;
		switch (currentMissionIndex)
		{
		case 0:
			isCumulativeSlot = true;
			break;
		default:
			isCumulativeSlot = false;
			break;
		}
		Mission mission = null;
		CumulativeMission cumulativeMission = null;
		if (!isCumulativeSlot)
		{
			mission = getNextAvailableMission();
			if (mission == null)
			{
				// The fallback result is stored in the Mission variable, so the first branch below
				// places it in the slot like a regular mission.
				mission = getNextAvailableCumulativeMission();
			}
		}
		else
		{
			cumulativeMission = getNextAvailableCumulativeMission();
		}
		if (mission != null)
		{
			// Events are registered before the mission enters the slot. getCurrentMissions
			// unregisters them again before a slot is refilled.
			mission.registerEvents();
			_currentMissions[currentMissionIndex] = mission;
		}
		else if (cumulativeMission != null)
		{
			cumulativeMission.registerEvents();
			_currentMissions[currentMissionIndex] = cumulativeMission;
		}
	}

	public static void resetCumulativeMissions()
	{
		// This method reads GetType() on every filled slot, so it runs after all three slots are
		// picked, as getCurrentMissions does just before calling it; a slot nothing was found for
		// stays null. cumulativeSlots is the number of slots holding a cumulative mission.
		int cumulativeSlots = 0;
		for (int i = 0; i < _currentMissions.Length; i++)
		{
			Mission mission = _currentMissions[i];
			if (mission != null && mission.GetType() == typeof(CumulativeMission))
			{
				cumulativeSlots++;
			}
		}
		// Starts from the same saved position that getNextAvailableCumulativeMission used to fill
		// slot 0.
		int pointer = getCumulativeMissionPointer();
		int selectedSeen = 0;
		// This loop walks the whole cumulative list once, starting at the saved pointer and
		// wrapping. The first selected mission it meets becomes the new pointer. Unselected
		// missions met before that one, or after all selected ones have been seen,
		// are set back to NotActive. Unselected missions lying between two selected ones keep
		// their status. Example with 31 missions, pointer 5, and cumulative missions 5 and 7 in
		// slots: the pointer stays 5; 6 is left untouched; 8 to 30 and then 0 to 4 are
		// reset.
		for (int j = 0; j < _cumulativeMissions.Count; j++)
		{
			CumulativeMission cumulativeMission = getCumulativeMission(pointer % _cumulativeMissions.Count);
			if (isMissionCurrentlySelected(cumulativeMission))
			{
				selectedSeen++;
				if (selectedSeen == 1)
				{
					// Only the first selected mission met moves the stored pointer. With a single
					// cumulative slot, the pointer lands on the mission now in that slot, so the
					// next refresh starts its search there.
					ProfileManager.setData(ProfileData.cumulativeMissionPointer, pointer % _cumulativeMissions.Count, true);
				}
			}
			else if (selectedSeen == 0 || selectedSeen == cumulativeSlots)
			{
				cumulativeMission._status = MissionStatus.NotActive;
				// statusChanged is flagged here as well, as winMission does when it changes a
				// status.
				cumulativeMission.statusChanged = true;
			}
			pointer++;
		}
	}

	/// <summary>
	/// Returns the live static slot array, never a copy, so a caller that writes to it changes the
	/// slots themselves. With refresh left at true, all three slots are picked again before the
	/// array is returned.
	/// </summary>
	public static Mission[] getCurrentMissions(bool refresh = true)
	{
		if (!refresh)
		{
			return _currentMissions;
		}
		// Slots are refilled one at a time in index order. While slot i is chosen, the later slots
		// still hold their old missions, so those missions and their groups are skipped for slot
		// i. The old occupant of slot i is cleared first, so it can be chosen again if it is still
		// available.
		for (int i = 0; i < _currentMissions.Length; i++)
		{
			Mission mission = _currentMissions[i];
			if (mission != null)
			{
				// Unregistering and nulling the slot before the next pick stops the old mission
				// from counting as selected for its own slot and drops its event hooks.
				mission.unregisterEvents();
				_currentMissions[i] = null;
			}
			setNextCurrentMissionForIndex(i);
		}
		// Runs only after all three slots are set, because it counts cumulative missions across
		// the slots and moves the saved pointer to match.
		resetCumulativeMissions();
		return _currentMissions;
	}

	/// <summary>
	/// For each slot holding a cumulative mission, a NotResolved one commits its temp value and any
	/// other resets it. The loop bound 3 matches the size of _currentMissions.
	/// </summary>
	public static void resetCurrentCumulativeMissionTempValues()
	{
		for (int i = 0; i < 3; i++)
		{
			// A null slot fails the is test and is skipped. Unlike the exact GetType checks
			// elsewhere in this class, is also matches classes derived from CumulativeMission.
			if (_currentMissions[i] is CumulativeMission cumulativeMission)
			{
				if (cumulativeMission.isNotResolved())
				{
					cumulativeMission.commitTempValue();
				}
				else
				{
					cumulativeMission.resetTempValue();
				}
			}
		}
	}

	/// <summary>
	/// Commits the temp value of every slotted cumulative mission whatever its status, unlike the
	/// method above, which discards the value for missions that are not NotResolved.
	/// </summary>
	public static void commitCurrentCumulativeMissionTempValues()
	{
		for (int i = 0; i < 3; i++)
		{
			if (_currentMissions[i] is CumulativeMission cumulativeMission)
			{
				cumulativeMission.commitTempValue();
			}
		}
	}
}
