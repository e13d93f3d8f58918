/*
 * Holds per-run counters keyed by Stats in static dictionaries, notifies listeners registered per
 * stat when a counter changes, and folds the counters into the saved profile through
 * ProfileManager. initGameStats must run before the other accessors, because reading, writing or
 * registering on a key it has not added throws KeyNotFoundException. During play, setValue and
 * addValue change counters while updateStats is true. commitStats then either adds each counter to
 * a profile total or keeps it as a profile best. reset zeroes the counters for the next run.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameStats : MonoBehaviour
{
	/// <summary>
	/// Listeners get the stat, its total after the change, and the amount added or, for setValue,
	/// the value that was set.
	/// </summary>
	public delegate void StatEvent(Stats statType, int totalValue, int increaseOrSetValue);

	/// <summary>
	/// While false, setValue and addValue return at once, so counters stay frozen and no events
	/// fire; getValue and reset still work.
	/// </summary>
	public static bool updateStats = true;
	
	/// <summary>
	/// Static, so every GameStats instance shares the same counters for the lifetime of the app
	/// domain.
	/// </summary>
	static Dictionary<Stats, int> _values = new Dictionary<Stats, int>(); 
	/// <summary>
	/// A null entry means no listener; += on null gives just the new delegate, and removing the
	/// last listener gives null again, which is why the setters check for null.
	/// </summary>
	static Dictionary<Stats, StatEvent> _events = new Dictionary<Stats, StatEvent>();
	
	/// <summary>
	/// Adds the Stats values cast from the integers 0 to 106 with a count of 0 and no listener;
	/// keys that already exist keep their value and listeners, so a repeat call changes nothing.
	/// </summary>
	public static void initGameStats()
	{
		int count = 107;
		for(int i = 0; i < count; i++)
		{
			Stats key = (Stats) i;
			if (!_values.ContainsKey(key))
			{
				_values.Add(key, 0);
			}
			if (!_events.ContainsKey(key))
			{
				_events.Add(key, null);
			}
		}
	}

	public static int getScore()
	{
		int bananasScore = getValue(Stats.GRABBED_BANANAS) ;
		int distanceScore = getValue(Stats.DISTANCE);

		// Distance is weighted 1.5 and bananas 2, both times the multiplier, and only the distance
		// part is truncated: distance 7, bananas 10 and multiplier 2 give (int)21.0 + 40 = 61;
		// with multiplier 1 they give (int)10.5 + 20 = 30.
		return (int) (distanceScore * 1.5 * Singleton<RewardManager>.Instance.getMultiplier() ) + bananasScore*2 *Singleton<RewardManager>.Instance.getMultiplier();
	}

	public static void setValue(Stats index, int value)
	{
        if (!updateStats)
        {
            return;
        }
        _values[index] = value;
		// The event receives the value twice, as the new total and as the amount that was set.
		if (_events[index] != null)
        {
            _events[index](index, _values[index], value);
        }
    }

	public static void addValue(Stats index, int value)
	{
        if (!updateStats)
        {
            return;
        }
        // Throws if initGameStats never added this key.
        _values[index] += value;
        if (_events[index] != null)
        {
            // The event receives the running total and the increment; a counter at 5 given
            // addValue(3) passes 8 and 3.
            _events[index](index, _values[index], value);
        }
    }

	public static int getValue(Stats index)
	{
		return _values[index];
	}

	/// <summary>
	/// Zeroes the same keys initGameStats adds, leaving listeners and updateStats alone; the
	/// indexer assignment adds a missing key instead of throwing.
	/// </summary>
	public static void reset()
	{
		int count = 107;
		for (int i = 0; i < count; i++)
		{
			_values[(Stats)i] = 0;
		}
	}
	
	public static void registerEvent(Stats stat, StatEvent evt)
	{
        // Reads the current delegate through the indexer, so the stat must already be initialised;
        // registering one handler twice makes it fire twice per change.
        _events[stat] += evt;
    }
	
	public static void unregisterEvent(Stats stat , StatEvent evt)
	{
		// Removes the last matching registration; removing a handler that was never added leaves
		// the entry as it was.
		_events[stat] -= evt;
	}

	public static int getBananas()
	{
		return getValue(Stats.GRABBED_BANANAS);
	}

	public static int getMeters()
	{
		return getValue(Stats.DISTANCE);
	}

	public static void setIfHigherThanProfile(Stats stat, ProfileData data)
	{
		int currentData = ProfileManager.getData(data);
		int newValue = getValue(stat);

		// Only a strictly higher run value replaces the stored best; a tie or a lower value leaves
		// the profile unchanged.
		if (newValue > currentData)
		{
			ProfileManager.setData(data, newValue, true);
		}
	}
	public static void addToProfile(Stats stat, ProfileData data)
	{
		int toAdd = getValue(stat);

		// Only positive counts reach the profile, so a run with zero for this stat makes no
		// profile call.
		if (toAdd > 0)
		{
			ProfileManager.addData(data, toAdd, true);
		}
	}
	public static void addToProfile(int value, ProfileData data)
	{
		int toAdd = value;
		
		if (toAdd > 0)
		{
			ProfileManager.addData(data, toAdd, true);
		}
	}
	public static void setToProfile(int value, ProfileData data)
	{
		int currentData = ProfileManager.getData(data);
		
		// Overwrites the stored value whenever it differs, up or down, which suits counts
		// recomputed from scratch such as objectives and purchases.
		if (value != currentData)
		{
			ProfileManager.setData(data, value, true);
		}
	}

	public static int countObjectives()
	{
		//Count objectives
		int total = MissionManager.getMissionsCount();
		
		int achieved = 0;
		for(int i = 0 ; i < total; i++)
		{
			Mission mission  = MissionManager.getMission(i);
			
			// Only missions with status Finnished are counted; all other statuses add 0.
			achieved += (mission._status == MissionStatus.Finnished ) ? 1 : 0;
		}
		return achieved;
	}

	public static int countHatsBought()
	{
		//Count hats
		int total = Singleton<ShopManager>.Instance._hats.Length;

		int achieved = 0;
		for (int i = 0; i < total; i++)
		{
			Hat hat = Singleton<ShopManager>.Instance._hats[i];
			
			// Each bought hat adds one; the result is recounted from the shop on every call.
			achieved += (hat.isBought() ) ? 1 : 0;
		}
		return achieved;
	}

	public static int countParachutesBought()
	{
		//Count parachutes
		int total = Singleton<ShopManager>.Instance._parachutes.Length;
		
		int achieved = 0;
		for (int i = 0; i < total; i++)
		{
			Parachute parachute = Singleton<ShopManager>.Instance._parachutes[i];
			
			// The default parachute is excluded from the count even though it reports being bought.
			achieved += (parachute.parachuteIndex != Parachutes.BasicParachute && parachute.isBought() ) ? 1 : 0;
		}
		return achieved;
	}

	/// <summary>
	/// Reads the counters but does not clear them, so each call adds the same run totals and
	/// bananas to the profile again; reset is the separate step that zeroes them.
	/// </summary>
	public static void commitStats()
	{
        // add bananas
		Singleton<ShopManager>.Instance.addBananas(getValue(Stats.GRABBED_BANANAS));

        // best distance
        setIfHigherThanProfile(Stats.DISTANCE, ProfileData.bestDistance);
		// Distance feeds both a best and a running total; the biome distances below use the same
		// pair of calls.
		addToProfile(Stats.DISTANCE, ProfileData.distanceTotal);


		// best bananas
		setIfHigherThanProfile(Stats.GRABBED_BANANAS, ProfileData.bananaBest);

		//Count objectives
		setToProfile(countObjectives(), ProfileData.completedObjectivesCount);



		// distance on each biome
		setIfHigherThanProfile(Stats.DISTANCE_TOUCAN, ProfileData.toucanDistanceBest);
		addToProfile(Stats.DISTANCE_TOUCAN, ProfileData.toucanDistanceTotal);

		setIfHigherThanProfile(Stats.DISTANCE_HOG, ProfileData.boarDistanceBest);
		addToProfile(Stats.DISTANCE_HOG, ProfileData.boarDistanceTotal);
		
		setIfHigherThanProfile(Stats.DISTANCE_CAVE, ProfileData.caveDistanceBest);
		addToProfile(Stats.DISTANCE_CAVE, ProfileData.caveDistanceTotal);

		setIfHigherThanProfile(Stats.DISTANCE_TREETOP, ProfileData.treetopDistanceBest);
		addToProfile(Stats.DISTANCE_TREETOP, ProfileData.treetopDistanceTotal);

		setIfHigherThanProfile(Stats.DISTANCE_BEACH, ProfileData.beachDistanceBest);
		addToProfile(Stats.DISTANCE_BEACH, ProfileData.beachDistanceTotal);


		// ropes rode
		addToProfile(Stats.GRABBED_ROPES, ProfileData.ropesRodeTotal);

		
		// rocks destroyed
		addToProfile(Stats.COLLISION_WITH_HOG_ROCKS, ProfileData.destroyedRocksTotal);

		// total glided distance
		addToProfile(Stats.DISTANCE_GLIDE, ProfileData.glidedDistanceTotal);
		
		// glide best
		setIfHigherThanProfile(Stats.BEST_GLIDE_DISTANCE, ProfileData.glidedDistanceBest);

		// jumps rope boost
		addToProfile(Stats.JUMPS_ROPE_BOOST, ProfileData.lianaSweetSpotTotal);
		
		// times treetops accessed
		addToProfile(Stats.ACCESS_TREETOP, ProfileData.timesEnteredTreetopTotal);

		//Times caves accessed
		addToProfile( Stats.ACCESS_CAVE, ProfileData.timesEnteredCaveTotal);

		//Lava
		addToProfile(Stats.COLLISION_WITH_LAVA, ProfileData.timesFellLavaPitTotal);

		// destroyed stalagtites
		addToProfile(Stats.COLLISION_WITH_STALACTITAS, ProfileData.destroyedStalagtitesTotal);

		// destroyed dinosaur heads
		addToProfile(Stats.COLLISION_WITH_DINOSAURS, ProfileData.destroyedDinosaurHeadsTotal);


		// total water bounces
		addToProfile(Stats.BOUNCES_WATER, ProfileData.waterBouncesTotal);

		// simple boost used
		addToProfile(Stats.USED_SIMPLE_BOOST, ProfileData.simpleBoostUsedTotal);

		// double boost used
		addToProfile(Stats.USED_DOUBLE_BOOST, ProfileData.doubleBoostUsedTotal);

		// power dash used
		addToProfile(Stats.USED_POWER_DASHES, ProfileData.powerDashUsedTotal);

		// one up used
		addToProfile(Stats.USED_ONE_UP, ProfileData.reviveUsedTotal);

		//Banana eaten 
		addToProfile(Stats.GRABBED_RAINBOW_BANANAS, ProfileData.rainbowBananaEatenTotal);

		//Bananas magnetized
		addToProfile(Stats.GRABBED_BANANAS_MAGNET, ProfileData.magnetBananasTotal);

		//Magnets grabbed
		addToProfile(Stats.GRABBED_MAGNET, ProfileData.grabbedMagnets);

		// destroyed obstacles
		addToProfile(Stats.DESTROYED_OBSTACLES, ProfileData.destroyedObstaclesTotal);

		//Rocks destroyed
		addToProfile(Stats.COLLISION_WITH_BANANA_ROCKS, ProfileData.destroyedBananaRocksTotal);
		
		//Die agains wall
		addToProfile(Stats.COLLISION_WITH_WALL, ProfileData.deathsAgainstWallTotal);

		//Giraffe Bounces
		addToProfile(Stats.BOUNCES_GIRAFFE, ProfileData.giraffeBouncesTotal);

		// times rode toucan 
		addToProfile(Stats.GRABBED_BIRDS, ProfileData.timesRodeToucan);

		// times rode boar
		addToProfile(Stats.GRABBED_HOGS, ProfileData.timesRodeBoar);

		// Jumped flowers 
		addToProfile(Stats.BOUNCES_FLOWER, ProfileData.jumpedFlowersTotal);

		// Spider webs destroyed 
		addToProfile(Stats.COLLISION_WITH_WEBS, ProfileData.spiderWebTotal); 

		// Bats hit
		addToProfile(Stats.COLLISION_WITH_BATS, ProfileData.batsTotal);

		// total red barrrels smashed
		addToProfile(Stats.COLLISION_WITH_SLOWBARREL, ProfileData.barrelTotal);

		// Times in underwater 
		addToProfile(Stats.ACCESS_UNDERWATER, ProfileData.underwaterAccess);

		// Turtles Grabbed 
		addToProfile(Stats.GRABBED_TURTLES, ProfileData.grabbedTurtles);

        // Treasures acquired 
        addToProfile(Stats.COLLISION_WITH_TREASURE, ProfileData.treasuresTaken);

        // Streams used 
        addToProfile(Stats.GRABBED_STREAMS, ProfileData.streamsTaken);

        // Bananas in underwater 
        addToProfile(Stats.GRABBED_BANANAS_UNDERWATER, ProfileData.underwaterBanana);

		// Distance in underwater 
		addToProfile(Stats.DISTANCE_UNDERWATER, ProfileData.underwaterDistance);

        // Streams with piranhas 
        addToProfile(Stats.COLLISION_WITH_STREAMS_WITH_PIRANHA, ProfileData.streamsWithPranha);

        // Swipes down in underwater 
        addToProfile(Stats.SWIPEDOWN_UNDERWATER, ProfileData.underwaterSwipedowns);

		//Hit by electric eels 
		addToProfile(Stats.COLLISION_WITH_EEL, ProfileData.electrocutedByEel);

        // Knocked the turtle against an obstacle 
        addToProfile(Stats.TURTLE_COLLISION_WITH_OBSTACLE, ProfileData.turtleKnocks);

        // Travelled distance in jungle biome 
        addToProfile(Stats.DISTANCE_JUNGLE, ProfileData.jungleDistance);

        // Hit by crocodiles 
        addToProfile(Stats.CROCODILE_COLLISION_WITH_OBSTACLE, ProfileData.crocodileHit);

		// Banana dash used 
		addToProfile(Stats.USED_BANANA_DASH, ProfileData.bananaDash);

        // Rainbow bananas eaten in underwater 
        addToProfile(Stats.GRABBED_RAINBOW_BANANAS_UNDERWATER, ProfileData.underwaterRainbowBanana);


        // Crockbite bites 
        addToProfile(Stats.CROCK_BITES, ProfileData.crocodileBite);

        // Hit by piranha 
        addToProfile(Stats.COLLISION_WITH_PIRANA, ProfileData.piranhaBite);

        // Hit by blowfish 
        addToProfile(Stats.COLLISION_WITH_BLOWFISH, ProfileData.blowfishHit);

        // Double banana used 
        addToProfile(Stats.USED_DOUBLE_BANANA, ProfileData.doubleBananaUsed);

        // Travelled distance with scuba 
        addToProfile(Stats.DISTANCE_WITH_SCUBA, ProfileData.distanceWithScuba);

        // Travelled distance with snake 
        addToProfile(Stats.DISTANCE_SNAKE, ProfileData.distanceSnake);

        // total hats bought
        setToProfile(countHatsBought(), ProfileData.hatsBought);

        // total capes bought
        setToProfile(countParachutesBought(), ProfileData.capesBought);

        // Bananas eaten with double banana 
        addToProfile(Stats.GRABBED_BANANAS_DOUBLE, ProfileData.bananasWithDoubleBanana);

        // Bananas eaten with treasure 
        addToProfile(Stats.GRABBED_BANANAS_TREASURE, ProfileData.bananasWithTreasure);

		// Total balloons hit 
		addToProfile(Stats.COLLISION_WITH_BALLOON, ProfileData.totalBalloons);

        // Total times the frogs boost the player 
        addToProfile(Stats.BOUNCES_FROG, ProfileData.totalFrogJumps);

		// Grabbed snakes
		addToProfile(Stats.GRABBED_SNAKES, ProfileData.totalSnakes);

		// Grabbed rockets
		addToProfile(Stats.GRABBED_ROCKETS, ProfileData.totalRockets);

		// Total obstacles broken
		addToProfile(Stats.COLLISION_WITH_BEACH_CASTLE, ProfileData.totalSandCastles);
        // Canopy plants share the broken-obstacles heading; COLLISION_WITH_BEACH_CASTLE is also
        // added to sinkedCastlesTotal further down.
        addToProfile(Stats.COLLISION_WITH_CANOPY_PLANT, ProfileData.totalCanopyPlants);

		// Points from toad:
		addToProfile(Stats.BOUNCES_FROG, ProfileData.jumpedFrogsTotal);
		// BOUNCES_FROG was already added to totalFrogJumps above, so the same count also lands in
		// jumpedFrogsTotal; high flower bounces go to swipedDownFrogsTotal.
		addToProfile(Stats.BOUNCES_FLOWER_HIGH, ProfileData.swipedDownFrogsTotal);

		// Points from crabs:
		addToProfile(Stats.AVOIDED_OVER_JUMP_CRAB, ProfileData.upPassedCrabsTotal);
		// Crabs passed above and below are kept as separate totals.
		addToProfile(Stats.AVOIDED_BELLOW_JUMP_CRAB, ProfileData.downPassedCrabsTotal);

		// Obstacles:
		addToProfile(Stats.COLLISION_WITH_BEACH_CASTLE, ProfileData.sinkedCastlesTotal);
		addToProfile(Stats.COLLISION_WITH_CRABS, ProfileData.crabsTotal);
		addToProfile(Stats.COLLISION_WITH_BEACH_COCONUT, ProfileData.coconutsTotal);
		addToProfile(Stats.DEATH_BY_BEACH_COCONUT, ProfileData.coconutDeathsTotal);
		addToProfile(Stats.AVOIDED_BALLOONS, ProfileData.avoidedBalloonsTotal);

		// Access bonus
		addToProfile(Stats.ACCESS_BEACH, ProfileData.beachAccess);

		// Biome bananas
		addToProfile(Stats.GRABBED_BANANAS_BEACH, ProfileData.beachBanana);
		// Each biome's banana count goes to its own profile total.
		addToProfile(Stats.GRABBED_BANANAS_JUNGLE, ProfileData.jungleBanana);
		addToProfile(Stats.GRABBED_BANANAS_CAVE, ProfileData.caveBanana);
		addToProfile(Stats.GRABBED_BANANAS_TREETOP, ProfileData.treetopBanana);

		//Dashed obstacles
		addToProfile(Stats.TACKLED_OBSTACLES, ProfileData.dashedObstacles);

		//Treetop bounces
		addToProfile(Stats.BOUNCES_TREETOP, ProfileData.treetopBounces);

		// death reason
		switch((MainCharacter.DeathType)getValue(Stats.DEATH_TYPE))
		{
		// DEATH_TYPE holds a DeathType stored as an int; each listed type adds one to its own
		// death counter, and any other value adds nothing.
		case MainCharacter.DeathType.Crash:
			addToProfile(1, ProfileData.deathsBySmashingObstacleTotal);
			break;
		case MainCharacter.DeathType.Water:
			addToProfile(1, ProfileData.waterTotal);
			break;
		case MainCharacter.DeathType.BananaBall:
			addToProfile(1, ProfileData.deathsByBananaBallTotal);
			break;
		default:
			// nothing to do
			break;
		}
	}
}
