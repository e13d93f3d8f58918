/*
 * Keeps every ProfileData value as an int in static dictionaries, stores them in Unity PlayerPrefs
 * under each enum member's name, and calls per-item subscribers when a value is set or added.
 * initProfileData must run before anything else: it creates an entry for each item, caches the key
 * strings and then calls loadData. loadData reads saved values, runs a one-time migration from
 * LoadOldData and restores mission statuses through MissionManager. setData and addData change
 * memory only and mark the item dirty. saveData later writes just the dirty items, saves mission
 * statuses and flushes PlayerPrefs, and can first ask CloudManager to merge with the cloud.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member shown is static, so this state is shared by the whole process, whatever instance
/// the Singleton base provides; nothing here uses that instance.
/// </summary>
public class ProfileManager : Singleton<ProfileManager>
{
	/// <summary>
	/// Tri-state setting stored as its int: NEVER_SETTED is 0, TURNED_OFF is 1 and TURNED_ON is 2.
	/// An item that falls back to the default of 0 from getDefaultValue therefore reads as
	/// NEVER_SETTED.
	/// </summary>
	public enum Configuration
	{
		NEVER_SETTED,
		TURNED_OFF,
		TURNED_ON

	}

	/// <summary>
	/// Current value of each item, keyed by enum. It is public, so a direct write here skips both
	/// the dirty flag and the events, and saveData will not store it unless setData or addData
	/// later marks the item dirty.
	/// </summary>
	public static Dictionary<ProfileData, int> _profileData = new Dictionary<ProfileData, int>();
	/// <summary>
	/// One multicast delegate per item, null when nobody listens; an entry must exist before
	/// registerEvent can combine into it, which initProfileData ensures.
	/// </summary>
	private static Dictionary<ProfileData, ProfileEvent> _profileDataEvents = new Dictionary<ProfileData, ProfileEvent>();
	/// <summary>
	/// PlayerPrefs key of each item, which is the enum member's name from ToString; renaming a
	/// member changes its key, so a value saved under the old name is no longer found and the
	/// default loads instead.
	/// </summary>
	public static Dictionary<ProfileData, string> profileDataStrings = new Dictionary<ProfileData, string>();
	/// <summary>
	/// PlayerPrefs key for each mission's status, also the enum member's name.
	/// </summary>
	private static Dictionary<Missions, string> _missionStrings = new Dictionary<Missions, string>();
	/// <summary>
	/// Dirty flags: an item is true from setData or addData until saveData writes it, so unchanged
	/// items are not rewritten.
	/// </summary>
	private static Dictionary<ProfileData, bool> _profileDataChanged = new Dictionary<ProfileData, bool>();

	/// <summary>
	/// totalValue is the value after the change; increaseOrSetValue is the delta given to addData
	/// or the new value given to setData, so for setData both arguments are equal.
	/// </summary>
	public delegate void ProfileEvent(ProfileData profileType, int totalValue, int increaseOrSetValue);

	/// <summary>
	/// Builds the per-item tables for every value from 0 to PROFILE_DATA_MAX minus one, then loads
	/// saved data. The key strings must exist before loadData runs, because it looks each key up in
	/// profileDataStrings, and loadMissionsData looks up _missionStrings.
	/// </summary>
	public static void initProfileData()
	{
		
		for( int i=0; i<(int)ProfileData.PROFILE_DATA_MAX; i++)
		{
			ProfileData type = (ProfileData)i;
			// Existing entries are left alone, so a repeat call keeps subscribers; the default
			// stored here is replaced at once by loadData.
			if( !_profileData.ContainsKey( type ) )
			{
				_profileData.Add( type, getDefaultValue(type) );
			}
			if( !_profileDataEvents.ContainsKey( type ) )
			{
				_profileDataEvents.Add( type, null );
			}
			
			profileDataStrings[type] = type.ToString();
			// Clearing the flag on a repeat call means a change made before it is not written by
			// the next saveData unless the item is changed again.
			_profileDataChanged[type] = false;
		}
		
		// Mission keys are cached here because loadMissionsData, reached through loadData below,
		// reads them.
		for( int i=0; i<(int)Missions.MISSION_MAX; i++ )
		{
			Missions mission = (Missions)i;
			_missionStrings[mission] = mission.ToString();
		}
		loadData();
	}
	
	/// <summary>
	/// Drops every subscriber of every item, and handlers get nothing until they register again.
	/// The entries stay in the dictionary as null, so registerEvent keeps working.
	/// </summary>
	public static void resetEvents()
	{
		for( int i=0; i<(int)ProfileData.PROFILE_DATA_MAX; i++)
		{
			_profileDataEvents[(ProfileData)i] = null;
		}
	}
	
	/// <summary>
	/// Overwrites the value and marks it dirty even when the value is unchanged, so the next
	/// saveData rewrites it. Example: setData(x, 7) stores 7 and calls listeners with (x, 7, 7).
	/// With triggerEvent false no listener is called, as loadData does for the migration flag.
	/// </summary>
	public static void setData( ProfileData index, int value, bool triggerEvent = true )
	{
		_profileDataChanged[index] = true;
		_profileData[index] = value;
		// The delegate lookup throws KeyNotFoundException for an item that initProfileData has not
		// added; when triggerEvent is false, the lookup is skipped.
		if( triggerEvent && _profileDataEvents[index] != null )
		{
			_profileDataEvents[index]( index, _profileData[index], value );
		}
	}
	
	/// <summary>
	/// Adds a signed delta to the stored value, and a negative value subtracts. Example: with 10
	/// stored, addData(x, 5) stores 15 and calls listeners with (x, 15, 5). The += reads the
	/// existing entry first, so the item must already exist, and in an unchecked context a sum past
	/// int.MaxValue wraps to a negative number.
	/// </summary>
	public static void addData( ProfileData index, int value, bool triggerEvent = true )
	{
		_profileDataChanged[index] = true;
		_profileData[index] += value;
		if( triggerEvent && _profileDataEvents[index] != null )
		{
			_profileDataEvents[index]( index, _profileData[index], value );
		}
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for an item with no entry, so callers must wait until
	/// initProfileData has run.
	/// </summary>
	public static int getData( ProfileData index )
	{
		return _profileData[index];
	}
	
	/// <summary>
	/// Combines evt into the item's delegate, and null combined with evt gives evt alone.
	/// Registering the same handler twice makes it run twice per change.
	/// </summary>
	public static void registerEvent( ProfileData index, ProfileEvent evt )
	{
		_profileDataEvents[index] += evt;
	}
	
	/// <summary>
	/// Removes the last matching registration of evt. Removing the only one leaves null, and
	/// removing a handler that was never added changes nothing.
	/// </summary>
	public static void unregisterEvent( ProfileData index, ProfileEvent evt )
	{
		_profileDataEvents[index] -= evt;
	}
	
	////////////////LOADING DATA/////////////////////

	private static void loadMissionsData()
	{
		// Missions are initialised first so that each saved status overwrites the status
		// MissionManager gave it. A mission with no saved key keeps that initial status, and a
		// stored int is cast straight to MissionStatus.
		MissionManager.initMissions();
		for( int i=0; i<MissionManager.getMissionsCount(); i++ )
		{
			// Positions run from 0 to getMissionsCount minus one, and each mission's key comes
			// from its own _missionIndex rather than from i.
			Mission currMission = MissionManager.getMission( i );
			if( PlayerPrefs.HasKey( _missionStrings[currMission._missionIndex] ) )
			{
				int missionStatus = PlayerPrefs.GetInt( _missionStrings[currMission._missionIndex] );
				currMission._status = (MissionStatus)missionStatus;
			}
		}
	}
	
	/// <summary>
	/// Writes only missions whose statusChanged is set and clears that flag, so a second call with
	/// no new changes writes nothing. It does not call PlayerPrefs.Save; saveData does that after
	/// calling it.
	/// </summary>
	public static void saveMissionsData()
	{
		for( int i=0; i<MissionManager.getMissionsCount(); i++ )
		{
			Mission currMission = MissionManager.getMission( i );
			if( currMission.statusChanged )
			{
				PlayerPrefs.SetInt( _missionStrings[currMission._missionIndex], (int)currMission._status);
				currMission.statusChanged = false;
			}
		}
	}
	
	/// <summary>
	/// Writes every dirty item under its key and clears its flag, may then merge with the cloud,
	/// and finally saves missions and flushes PlayerPrefs with Save.
	/// </summary>
	public static void saveData( bool shouldMergeWithCloud = true )
	{
		for( int i=0; i<(int)ProfileData.PROFILE_DATA_MAX; i++ )
		{
			ProfileData currItem = (ProfileData)i;
			if( _profileDataChanged[currItem] )
			{
				// SetInt only stages the value; the Save at the end of this method writes it to
				// disk.
				PlayerPrefs.SetInt( profileDataStrings[currItem], _profileData[currItem] );
				_profileDataChanged[currItem] = false;
			}
		}
		
		// The merge runs only when showICloudMsg is nonzero, the caller allows it and cloudEnabled
		// equals TURNED_ON (2). Example: showICloudMsg 1 with cloudEnabled 2 merges, while
		// cloudEnabled 1 (TURNED_OFF) or 0 (NEVER_SETTED) skips it. Passing false skips it
		// whatever the stored values are.
		if( getData(ProfileData.showICloudMsg) != 0 && shouldMergeWithCloud && _profileData[ProfileData.cloudEnabled] == (int)Configuration.TURNED_ON )
		{
			CloudManager.Instance.mergeLocalDataWithCloud();
		}
		
		// Mission statuses are staged before the single Save, so item and mission writes are
		// flushed together.
		saveMissionsData();
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, including the migration flag, but leaves the in-memory
	/// values, dirty flags and subscribers as they are. A later loadData finds the flag at 0 and
	/// runs the old-data migration again.
	/// </summary>
	public static void resetData()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// Fallback for items with no saved key: 5 for goldenHeartAcquired and 0 for every other item.
	/// It feeds both the first table fill in initProfileData and the PlayerPrefs.GetInt fallback in
	/// loadData.
	/// </summary>
	public static int getDefaultValue( ProfileData index )
	{
		if( index == ProfileData.goldenHeartAcquired )
			return 5;
		
		return 0;
	}
	
	/// <summary>
	/// Replaces every value in memory with its saved value, or with the default if none is saved.
	/// Dirty flags are set only for the migration flag and what an old save migrated.
	/// </summary>
	public static void loadData()
	{
		// Every item is reloaded, so any unsaved change in memory is replaced by the stored value
		// or the default.
		for( int i=0; i<(int)ProfileData.PROFILE_DATA_MAX; i++ )
		{
			ProfileData currItem = (ProfileData)i;
			_profileData[currItem] = PlayerPrefs.GetInt( profileDataStrings[currItem], getDefaultValue(currItem) );
		}
		
		// A flag of 0 means no migration attempt has been recorded, as on a fresh install or after
		// resetData.
		if( _profileData[ProfileData.readDataFromOldFileOnlyOnce] == 0 )
		{
			LoadOldData oldData = new LoadOldData();
			oldData.loadData();
			// Data is copied only after a successful old load; otherwise the values loaded above
			// stay.
			if( oldData._loadingState == LoadOldData.LoadedDataResult.LDS_DataLoadedOK )
			{
				copyAllDataToNewData( oldData );
				// Every item is flagged, including ones the copy did not touch, so the next
				// saveData writes the whole table and the migrated values reach PlayerPrefs.
				for( int i=0; i<(int)ProfileData.PROFILE_DATA_MAX; i++ )
					_profileDataChanged[(ProfileData)i] = true;
			}
			// The flag is set even when the old load failed, so the attempt is not repeated once
			// saved. It reaches disk only when saveData runs, so a session that ends before then
			// tries the migration again at the next launch.
			setData( ProfileData.readDataFromOldFileOnlyOnce, 1, false ); //only the first time I run this profile version, try to load data from an old profile version
		}

		// Missions load after the migration because the copy writes mission statuses straight into
		// PlayerPrefs, where loadMissionsData reads them.
		loadMissionsData();
	}
	
	/// <summary>
	/// Maps the old profile's arrays onto the new items, writing memory directly without dirty
	/// flags or events; loadData flags everything afterwards. Most values are copied unchanged. The
	/// tutorial setting becomes TURNED_OFF (1) when the old value is -1 and TURNED_ON (2) for any
	/// other value, such as 0. The five message flags are inverted, golden hearts are summed, and
	/// mission statuses go straight into PlayerPrefs.
	/// </summary>
	private static void copyAllDataToNewData( LoadOldData oldData )
	{
		_profileData[ProfileData.bestDistance] 						= oldData._playerStats[(int)OldDataIndex.STAT_DISTANCE_BEST];
		_profileData[ProfileData.interstitialsOff] 					= oldData._playerConfig[(int)OldDataIndex.CONFIG_INTERSTITIONALS_OFF];
		_profileData[ProfileData.removeAdsItem]						= oldData._megaBoosts[(int)OldDataIndex.BOOST_REMOVE_ADS];
		
		//ported again session 08, the default is TURNED_OFF
		if( oldData._playerConfig[(int)OldDataIndex.CONFIG_TUTORIAL_DISABLED] == -1 )
			_profileData[ProfileData.tutorialEnabled] 				= (int)Configuration.TURNED_OFF;
		else
			_profileData[ProfileData.tutorialEnabled] 				= (int)Configuration.TURNED_ON;
		
		
		// cloudEnabled is copied raw, and saveData compares it with TURNED_ON (2) to decide
		// whether to merge with the cloud.
		_profileData[ProfileData.cloudEnabled] 						= oldData._playerConfig[(int)OldDataIndex.CONFIG_CLOUD];
		// Each OldDataIndex value is used as a position in the old array it indexes, here
		// _playerStats.
		_profileData[ProfileData.distanceTotal] 					= oldData._playerStats[(int)OldDataIndex.STAT_DISTANCE_TOTAL];
		_profileData[ProfileData.bananaBest]						= oldData._playerStats[(int)OldDataIndex.STAT_BANANAS_BEST];
		_profileData[ProfileData.bananaTotal] 						= oldData._playerStats[(int)OldDataIndex.STAT_BANANAS_TOTAL];
		_profileData[ProfileData.toucanDistanceBest] 				= oldData._playerStats[(int)OldDataIndex.STAT_TOUCAN_BEST];
		_profileData[ProfileData.toucanDistanceTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_TOUCAN_DISTANCE];
		_profileData[ProfileData.boarDistanceBest] 					= oldData._playerStats[(int)OldDataIndex.STAT_BOAR_BEST];
		_profileData[ProfileData.boarDistanceTotal]	 				= oldData._playerStats[(int)OldDataIndex.STAT_BOAR_DISTANCE];
		_profileData[ProfileData.caveDistanceBest]	 				= oldData._playerStats[(int)OldDataIndex.STAT_CAVE_BEST];
		_profileData[ProfileData.caveDistanceTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_CAVE_DISTANCE];
		_profileData[ProfileData.treetopDistanceBest] 				= oldData._playerStats[(int)OldDataIndex.STAT_TREETOP_BEST];
		_profileData[ProfileData.treetopDistanceTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_TREETOP_DISTANCE];
		_profileData[ProfileData.ropesRodeTotal] 					= oldData._playerStats[(int)OldDataIndex.STAT_ROPES_RODE];
		_profileData[ProfileData.destroyedRocksTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_DESTROYED_ROCKS];
		_profileData[ProfileData.glidedDistanceTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_GLIDED_DISTANCE];
		_profileData[ProfileData.lianaSweetSpotTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_PERFECT_LIANA];
		_profileData[ProfileData.timesEnteredTreetopTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_ENTERED_TREETOP];
		_profileData[ProfileData.timesEnteredCaveTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_ENTERED_CAVE];
		_profileData[ProfileData.timesFellLavaPitTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_FELL_LAVA];
		_profileData[ProfileData.destroyedStalagtitesTotal] 		= oldData._playerStats[(int)OldDataIndex.STAT_DESTROYED_STALAG];
		_profileData[ProfileData.destroyedDinosaurHeadsTotal] 		= oldData._playerStats[(int)OldDataIndex.STAT_DESTROYED_DINOSAURHEAD];
		_profileData[ProfileData.waterBouncesTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_WATER_BOUNCE];
		_profileData[ProfileData.simpleBoostUsedTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_SIMPLE_BOOST];
		_profileData[ProfileData.doubleBoostUsedTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_DOUBLE_BOOST];
		_profileData[ProfileData.powerDashUsedTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_POWER_DASH_USED];
		_profileData[ProfileData.reviveUsedTotal] 					= oldData._playerStats[(int)OldDataIndex.STAT_ONE_UP];
		_profileData[ProfileData.rainbowBananaEatenTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_RAINBOW_BANANA_EATEN];
		_profileData[ProfileData.grabbedMagnets] 					= oldData._playerStats[(int)OldDataIndex.STAT_MAGNETS_GRABBED];
		_profileData[ProfileData.deathsBySmashingObstacleTotal] 	= oldData._playerStats[(int)OldDataIndex.STAT_SMASHED_OBSTACLE];
		_profileData[ProfileData.destroyedObstaclesTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_DESTROYED_OBSTACLE];
		_profileData[ProfileData.destroyedBananaRocksTotal] 		= oldData._playerStats[(int)OldDataIndex.STAT_DESTROYED_BANANAROCK];
		_profileData[ProfileData.giraffeBouncesTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_GIRAFFE_BOUNCE];
		_profileData[ProfileData.timesRodeToucan] 					= oldData._playerStats[(int)OldDataIndex.STAT_TOUCAN_RIDDEN];
		_profileData[ProfileData.timesRodeBoar] 					= oldData._playerStats[(int)OldDataIndex.STAT_BOAR_RIDDEN];
		_profileData[ProfileData.jumpedFlowersTotal] 				= oldData._playerStats[(int)OldDataIndex.STAT_FLOWERS_JUMPED];
		_profileData[ProfileData.spiderWebTotal] 					= oldData._playerStats[(int)OldDataIndex.STAT_SPIDER_WEB];
		_profileData[ProfileData.batsTotal] 						= oldData._playerStats[(int)OldDataIndex.STAT_BATS];
		_profileData[ProfileData.barrelTotal] 						= oldData._playerStats[(int)OldDataIndex.STAT_BARRELS];
		_profileData[ProfileData.waterTotal] 						= oldData._playerStats[(int)OldDataIndex.STAT_WATER];
		_profileData[ProfileData.deathsByBananaBallTotal] 			= oldData._playerStats[(int)OldDataIndex.STAT_BANANA_BALL];
		_profileData[ProfileData.underwaterAccess] 					= oldData._playerStats[(int)OldDataIndex.STAT_UNDERWATER_ACCESS];
		_profileData[ProfileData.grabbedTurtles] 					= oldData._playerStats[(int)OldDataIndex.STAT_TURTLE_GRABBED];
		_profileData[ProfileData.treasuresTaken] 					= oldData._playerStats[(int)OldDataIndex.STAT_TREASURES_TAKEN];
		_profileData[ProfileData.streamsTaken] 						= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_TAKEN];
		_profileData[ProfileData.underwaterBanana] 					= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_STREAM_BANANA];
		_profileData[ProfileData.underwaterDistance] 				= oldData._playerStats[(int)OldDataIndex.STAT_UNDERWATER_DISTANCE];
		_profileData[ProfileData.streamsWithPranha] 				= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_STREAM_PIRANHA];
		_profileData[ProfileData.underwaterSwipedowns] 				= oldData._playerStats[(int)OldDataIndex.STAT_SWIPE_DOWN];
		_profileData[ProfileData.electrocutedByEel] 				= oldData._playerStats[(int)OldDataIndex.STAT_ELECTROCUTED];
		_profileData[ProfileData.turtleKnocks] 						= oldData._playerStats[(int)OldDataIndex.STAT_TURTLE_KNOCKS];
		_profileData[ProfileData.jungleDistance] 					= oldData._playerStats[(int)OldDataIndex.STAT_JUNGLE_DISTANCE];
		_profileData[ProfileData.crocodileHit] 						= oldData._playerStats[(int)OldDataIndex.STAT_CROC_HIT];
		_profileData[ProfileData.bananaDash] 						= oldData._playerStats[(int)OldDataIndex.STAT_BANANA_DASH];
		_profileData[ProfileData.underwaterRainbowBanana] 			= oldData._playerStats[(int)OldDataIndex.STAT_UNDERWATER_RAINBOW_BANANA];
		_profileData[ProfileData.crocodileBite] 					= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_STREAM_CROC];
		_profileData[ProfileData.piranhaBite] 						= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_PIRANHA_HIT];
		_profileData[ProfileData.blowfishHit] 						= oldData._playerStats[(int)OldDataIndex.STAT_STREAMS_BLOWFISH_HIT];
		_profileData[ProfileData.doubleBananaUsed] 					= oldData._playerStats[(int)OldDataIndex.STAT_DOUBLE_BANANA_USED];
		_profileData[ProfileData.distanceWithScuba] 				= oldData._playerStats[(int)OldDataIndex.STAT_SCUBA_DISTANCE];
		_profileData[ProfileData.hatsBought] 						= oldData._playerStats[(int)OldDataIndex.STAT_BOUGHT_HAT];
		_profileData[ProfileData.capesBought] 						= oldData._playerStats[(int)OldDataIndex.STAT_BOUGHT_CAPES];
		_profileData[ProfileData.bananasWithDoubleBanana] 			= oldData._playerStats[(int)OldDataIndex.STAT_BANANAS_WITH_DOUBLE];
		_profileData[ProfileData.bananasWithTreasure] 				= oldData._playerStats[(int)OldDataIndex.STAT_BANANAS_WITH_TREASURE];
		
		// Hat values copy one to one, from hat1 taking HAT_HAT1 through hat38 taking HAT_HAT38.
		_profileData[ProfileData.hat1] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT1];
		_profileData[ProfileData.hat2]	 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT2];
		_profileData[ProfileData.hat3] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT3];
		_profileData[ProfileData.hat4] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT4];
		_profileData[ProfileData.hat5] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT5];
		_profileData[ProfileData.hat6] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT6];
		_profileData[ProfileData.hat7] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT7];
		_profileData[ProfileData.hat8] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT8];
		_profileData[ProfileData.hat9] 								= oldData._hatInfo[(int)OldDataIndex.HAT_HAT9];
		_profileData[ProfileData.hat10] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT10];
		_profileData[ProfileData.hat11] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT11];
		_profileData[ProfileData.hat12] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT12];
		_profileData[ProfileData.hat13] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT13];
		_profileData[ProfileData.hat14] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT14];
		_profileData[ProfileData.hat15] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT15];
		_profileData[ProfileData.hat16] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT16];
		_profileData[ProfileData.hat17] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT17];
		_profileData[ProfileData.hat18] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT18];
		_profileData[ProfileData.hat19] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT19];
		_profileData[ProfileData.hat20] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT20];
		_profileData[ProfileData.hat21] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT21];
		_profileData[ProfileData.hat22] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT22];
		_profileData[ProfileData.hat23] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT23];
		_profileData[ProfileData.hat24] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT24];
		_profileData[ProfileData.hat25] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT25];
		_profileData[ProfileData.hat26] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT26];
		_profileData[ProfileData.hat27] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT27];
		_profileData[ProfileData.hat28] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT28];
		_profileData[ProfileData.hat29] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT29];
		_profileData[ProfileData.hat30] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT30];
		_profileData[ProfileData.hat31] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT31];
		_profileData[ProfileData.hat32] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT32];
		_profileData[ProfileData.hat33] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT33];
		_profileData[ProfileData.hat34] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT34];
		_profileData[ProfileData.hat35] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT35];
		_profileData[ProfileData.hat36] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT36];
		_profileData[ProfileData.hat37] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT37];
		_profileData[ProfileData.hat38] 							= oldData._hatInfo[(int)OldDataIndex.HAT_HAT38];
		
		//ported on session 08
		_profileData[ProfileData.parachute1] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_SANTA];
		// Numbered parachute items take named old slots in the order of these lines, parachute1
		// from PARACHUTE_SANTA through parachute17 from PARACHUTE_GOLDENRAINBOW, so changing a
		// pair changes which numbered item holds a value.
		_profileData[ProfileData.parachute2] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_MARINER];
		_profileData[ProfileData.parachute3] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_ZOMBIE];
		_profileData[ProfileData.parachute4] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_FIREMAN];
		_profileData[ProfileData.parachute5] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_CLASSIC];
		_profileData[ProfileData.parachute6] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_GOLD];
		_profileData[ProfileData.parachute7] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_PARTY];
		_profileData[ProfileData.parachute8] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_RAGDOLL];
		_profileData[ProfileData.parachute9] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_RASTA];
		_profileData[ProfileData.parachute10] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_RAINBOW];
		_profileData[ProfileData.parachute11] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_WATERMELON];
		_profileData[ProfileData.parachute12] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_CATRAT];
		_profileData[ProfileData.parachute13] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_KOALA];
		_profileData[ProfileData.parachute14] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_GOLDENKOALA];
		_profileData[ProfileData.parachute15] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_TABBY];
		_profileData[ProfileData.parachute16] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_GOLDENTABBY];
		_profileData[ProfileData.parachute17] 								= oldData._parachuteInfo[(int)OldDataIndex.PARACHUTE_GOLDENRAINBOW];
		
		// Item counts come from _itemsList and are copied unchanged.
		_profileData[ProfileData.bananaRainbowPowerup] 				= oldData._itemsList[(int)OldDataIndex.ITEM_RAINBOW_BANANA];
		_profileData[ProfileData.toucanPowerup] 					= oldData._itemsList[(int)OldDataIndex.ITEM_TOUCAN];
		_profileData[ProfileData.magnetPowerup] 					= oldData._itemsList[(int)OldDataIndex.ITEM_MAGNET];
		_profileData[ProfileData.boarPowerup] 						= oldData._itemsList[(int)OldDataIndex.ITEM_BOAR];
		_profileData[ProfileData.giraffePowerup] 					= oldData._itemsList[(int)OldDataIndex.ITEM_GIRAFFE];
		_profileData[ProfileData.glidePowerup] 						= oldData._itemsList[(int)OldDataIndex.ITEM_GLIDER];
		_profileData[ProfileData.turtlePowerup] 					= oldData._itemsList[(int)OldDataIndex.ITEM_TURTLE];
		_profileData[ProfileData.treasurePowerup] 					= oldData._itemsList[(int)OldDataIndex.ITEM_TREASURE];
		_profileData[ProfileData.oneUpUtil] 						= oldData._itemsList[(int)OldDataIndex.ITEM_ONE_UP];
		_profileData[ProfileData.simpleBoostUtil] 					= oldData._itemsList[(int)OldDataIndex.ITEM_SIMPLE_BOOST];
		_profileData[ProfileData.doubleBoostUtil] 					= oldData._itemsList[(int)OldDataIndex.ITEM_DOUBLE_BOOST];
		_profileData[ProfileData.fullPowerBarUtil] 					= oldData._itemsList[(int)OldDataIndex.ITEM_FULL_POWER_BAR];
		_profileData[ProfileData.waterBounceUtil] 					= oldData._itemsList[(int)OldDataIndex.ITEM_WATER_BOUNCE];
		_profileData[ProfileData.doubleBananasUtil] 				= oldData._itemsList[(int)OldDataIndex.ITEM_DOUBLE_BANANA];
		_profileData[ProfileData.bananaDashUtil]					= oldData._itemsList[(int)OldDataIndex.ITEM_BANANA_DASH];
		
		// _megaBoosts also supplies removeAdsItem above and the golden heart and IAP values below.
		_profileData[ProfileData.megaSaleItem] 						= oldData._megaBoosts[(int)OldDataIndex.BOOST_MEGA_SALE];
		_profileData[ProfileData.luckyCharmItem] 					= oldData._megaBoosts[(int)OldDataIndex.BOOST_LUCKY_CHARM];
		_profileData[ProfileData.goldenBananaItem] 					= oldData._megaBoosts[(int)OldDataIndex.BOOST_GOLDEN_BANANA];
		
		_profileData[ProfileData.bananaCurrent] 					= oldData._playerStats[(int)OldDataIndex.STAT_BANANAS_CURRENT];
		
		// Held for the golden heart sum below, where it is added to the gift count; the literal
		// index 0 is used as it stands.
		int goldenHeartsPowerupCount = oldData._megaBoosts[0];
		
		
		_profileData[ProfileData.isMagnetNew] 						= oldData._playerConfig[(int)OldDataIndex.CONFIG_MAGNET_NEW];
		_profileData[ProfileData.isRainbowNew] 						= oldData._playerConfig[(int)OldDataIndex.CONFIG_RAINBOW_NEW];
		
		// Each message flag is inverted: an old 1 gives 0, and any other old value, such as 0,
		// gives 1.
		if( oldData._playerConfig[(int)OldDataIndex.MSG_CAVE_SHOW_MSG] == 1 )
			_profileData[ProfileData.caveShowMsg] = 0;
		else
			_profileData[ProfileData.caveShowMsg] = 1;
			
		if( oldData._playerConfig[(int)OldDataIndex.MSG_BIRD_SHOW_MSG] == 1 )
			_profileData[ProfileData.birdShowMsg] = 0;
		else
			_profileData[ProfileData.birdShowMsg] = 1;
		
		if( oldData._playerConfig[(int)OldDataIndex.MSG_HOG_SHOW_MSG] == 1 )
			_profileData[ProfileData.hogShowMsg] = 0;
		else
			_profileData[ProfileData.hogShowMsg] = 1;
		
		if( oldData._playerConfig[(int)OldDataIndex.MSG_PIPE_SHOW_MSG] == 1 )
			_profileData[ProfileData.pipeShowMsg] = 0;
		else
			_profileData[ProfileData.pipeShowMsg] = 1;
		
		if( oldData._playerConfig[(int)OldDataIndex.MSG_TURTLE_SHOW_MSG] == 1 )
			_profileData[ProfileData.turtleShowMsg] = 0;
		else
			_profileData[ProfileData.turtleShowMsg] = 1;
		
		_profileData[ProfileData.notificationsOn] 					= oldData._playerConfig[(int)OldDataIndex.CONFIG_NOTIFICATIONS_ON];
		_profileData[ProfileData.alreadyRated] 						= oldData._playerConfig[(int)OldDataIndex.CONFIG_RATED];
		// showICloudMsg is copied raw and is one of the conditions saveData checks before a cloud
		// merge.
		_profileData[ProfileData.showICloudMsg] 					= oldData._playerConfig[(int)OldDataIndex.CONFIG_ICLOUD];
		
		_profileData[ProfileData.playingTime] 						= oldData._playerStats[(int)OldDataIndex.STAT_TOTAL_PLAYING_TIME];
		_profileData[ProfileData.timesPlayed] 						= oldData._playerStats[(int)OldDataIndex.STAT_TIMES_PLAYED];
		
		
		int goldenHeartsGift = oldData._megaBoosts[(int)OldDataIndex.BOOST_GOLDEN_HEARTS_MISSION_GIFT_NOVEMBER];
		_profileData[ProfileData.IAPsTotal] 						= oldData._megaBoosts[(int)OldDataIndex.BOOST_ITEM_IAPS_TOTAL];
		// Example: 3 hearts from the boost slot and 2 from the gift give goldenHeartAcquired 5,
		// which replaces the default of 5 rather than adding to it; goldenHeartUsed restarts at 0.
		_profileData[ProfileData.goldenHeartAcquired] 				= goldenHeartsPowerupCount + goldenHeartsGift;
		_profileData[ProfileData.goldenHeartUsed] 					= 0;
		
		// Mission statuses are written straight into PlayerPrefs under literal keys, not into
		// _profileData. loadMissionsData later reads each mission only under the name
		// Missions.ToString gives, so a value here is picked up only where its key equals such a
		// name exactly.
		PlayerPrefs.SetInt( "CollectBananasA", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_BANANAS_A] );
		PlayerPrefs.SetInt( "ReachMetersA", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_A] );
		PlayerPrefs.SetInt( "AccessCaveA", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_A] );
		PlayerPrefs.SetInt( "AccessTreetopA", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_TREETOP] );
		PlayerPrefs.SetInt( "AccessCaveAndTreetopA", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_AND_TREETOP_A] );
		PlayerPrefs.SetInt( "FlowerJumpsA", oldData._missionInfo[(int)OldDataIndex.MISSION_FLOWER_JUMPS_A] );
		PlayerPrefs.SetInt( "HangLianaA", oldData._missionInfo[(int)OldDataIndex.MISSION_HANG_LIANA_A] );
		PlayerPrefs.SetInt( "ReachMetersB", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_B] );
		PlayerPrefs.SetInt( "PowerDashThroughObstaclesA", oldData._missionInfo[(int)OldDataIndex.MISSION_POWER_DASH_THROUGH_OBSTACLES_A] );
		// The key string decides which saved mission gets each old value, and a key need not share
		// its old index's name, as here, where ReachMetersInCaveA takes MISSION_ACCESS_CAVE_B.
		PlayerPrefs.SetInt( "ReachMetersInCaveA", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_B] );
		PlayerPrefs.SetInt( "RideToucanA", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_TOUCAN_A] );
		PlayerPrefs.SetInt( "CollectBananasB", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_BANANAS_B] ); 
		PlayerPrefs.SetInt( "AccessCaveOrTreetopA", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_OR_TREETOP_A] );
		PlayerPrefs.SetInt( "BounceInTreesA", oldData._missionInfo[(int)OldDataIndex.MISSION_BOUNCE_IN_TREES_A] );
		PlayerPrefs.SetInt( "RideToucanForMetersB", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_TOUCAN_FOR_METERS_B] );
		PlayerPrefs.SetInt( "FlowerJumpsB", oldData._missionInfo[(int)OldDataIndex.MISSION_FLOWER_JUMPS_B] );
		PlayerPrefs.SetInt( "FallIntoLavaPitA", oldData._missionInfo[(int)OldDataIndex.MISSION_FALL_INTO_LAVA_PIT_A] );
		PlayerPrefs.SetInt( "RideBoar", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_BOAR] );
		PlayerPrefs.SetInt( "HangLianaB", oldData._missionInfo[(int)OldDataIndex.MISSION_HANG_LIANA_B] );
		PlayerPrefs.SetInt( "DestroyBoarBlocksA", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BOAR_BLOCKS_A] );
		PlayerPrefs.SetInt( "ReachMetersC", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_C] );
		PlayerPrefs.SetInt( "PowerDashInAllAreas", oldData._missionInfo[(int)OldDataIndex.MISSION_POWER_DASH_IN_ALL_AREAS] );
		PlayerPrefs.SetInt( "RunThroughSpiderwebsA", oldData._missionInfo[(int)OldDataIndex.MISSION_RUN_THROUGH_SPIDERWEBS_A] );
		PlayerPrefs.SetInt( "StartWithFullPowerBar", oldData._missionInfo[(int)OldDataIndex.MISSION_START_WITH_FULL_POWERBAR] );
		PlayerPrefs.SetInt( "ReachMetersInCaveB", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_IN_CAVE_B] );
		PlayerPrefs.SetInt( "CollectBananasC", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_BANANAS_C] );
		PlayerPrefs.SetInt( "Revive", oldData._missionInfo[(int)OldDataIndex.MISSION_REVIVE] );
		PlayerPrefs.SetInt( "CollectRainbowA", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_RAINBOW_A] );
		PlayerPrefs.SetInt( "DontPowerDashA", oldData._missionInfo[(int)OldDataIndex.MISSION_DONT_POWER_DASH_A] );
		PlayerPrefs.SetInt( "RideToucanForMetersA", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_TOUCAN_FOR_METERS_A] ); 
		PlayerPrefs.SetInt( "DontCollectA", oldData._missionInfo[(int)OldDataIndex.MISSION_DONT_COLLECT_A] );
		PlayerPrefs.SetInt( "ReachMetersInCaveC", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_IN_CAVE_C] );
		PlayerPrefs.SetInt( "StartWithPowerDash", oldData._missionInfo[(int)OldDataIndex.MISSION_START_WITH_POWER_DASH] );
		PlayerPrefs.SetInt( "DestroyDinosaurSkullA", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_DINOSAUR_SKULL_A] );
		PlayerPrefs.SetInt( "RideBoarForMetersA", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_BOAR_FOR_METERS_A] );
		PlayerPrefs.SetInt( "DestroyBananaRockA", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BANANA_ROCK_A] );
		PlayerPrefs.SetInt( "PowerDashThroughObstaclesB", oldData._missionInfo[(int)OldDataIndex.MISSION_POWER_DASH_THROUGH_OBSTACLES_B] );
		PlayerPrefs.SetInt( "UseAllPowerUps", oldData._missionInfo[(int)OldDataIndex.MISSION_USE_ALL_POWERUPS] );
		PlayerPrefs.SetInt( "RideBoarForMetersB", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_BOAR_FOR_METERS_B] );
		PlayerPrefs.SetInt( "BounceInWaterA", oldData._missionInfo[(int)OldDataIndex.MISSION_BOUNCE_IN_WATER_A] );
		PlayerPrefs.SetInt( "DestroyDinosaurSkullB", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_DINOSAUR_SKULL_B] );
		PlayerPrefs.SetInt( "UseSimpleBoost", oldData._missionInfo[(int)OldDataIndex.MISSION_USE_SIMPLE_BOOST] );
		PlayerPrefs.SetInt( "ReachMetersInCaveD", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_IN_CAVE_D] );
		PlayerPrefs.SetInt( "PowerDashA", oldData._missionInfo[(int)OldDataIndex.MISSION_POWER_DASH_A] );
		PlayerPrefs.SetInt( "DestroyStalagtitesA", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_STALAGTITES_A] );
		PlayerPrefs.SetInt( "RunThroughSpiderwebsB", oldData._missionInfo[(int)OldDataIndex.MISSION_RUN_THROUGH_SPIDERWEBS_B] );
		PlayerPrefs.SetInt( "PowerDashB", oldData._missionInfo[(int)OldDataIndex.MISSION_POWER_DASH_B] );
		PlayerPrefs.SetInt( "DestroyStalagtitesB", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_STALAGTITES_B] );
		PlayerPrefs.SetInt( "ReachMetersD", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_D] );
		PlayerPrefs.SetInt( "DestroyDinosaurSkullC", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_DINOSAUR_SKULL_C] );
		// Likewise AccessCaveB takes MISSION_ACCESS_CAVE_C here, and AccessCaveC takes
		// MISSION_ACCESS_CAVE_D further down.
		PlayerPrefs.SetInt( "AccessCaveB", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_C] );
		PlayerPrefs.SetInt( "DestroyBananaRockB", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BANANA_ROCK_B] );
		PlayerPrefs.SetInt( "BounceOnGiraffeA", oldData._missionInfo[(int)OldDataIndex.MISSION_BOUNCE_ON_GIRAFFE_A] );
		PlayerPrefs.SetInt( "RunIntoBatBarrelSpiderWeb", oldData._missionInfo[(int)OldDataIndex.MISSION_RUN_INTO_BAT_BARRELS_SPIDERWEB] );
		PlayerPrefs.SetInt( "DestroyStalagtitesC", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_STALAGTITES_C] );
		PlayerPrefs.SetInt( "ReachMetersE", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_E] );
		PlayerPrefs.SetInt( "HighFlowerJumpsA", oldData._missionInfo[(int)OldDataIndex.MISSION_HIGH_FLOWER_JUMPS_A] );
		PlayerPrefs.SetInt( "RideToucanB", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_TOUCAN_B] );
		PlayerPrefs.SetInt( "DestroyBoarBlocksB", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BOAR_BLOCKS_B] );
		PlayerPrefs.SetInt( "HangLianaInARowA", oldData._missionInfo[(int)OldDataIndex.MISSION_HANG_LIANA_RN_A] );
		PlayerPrefs.SetInt( "AccessCaveC", oldData._missionInfo[(int)OldDataIndex.MISSION_ACCESS_CAVE_D] );
		PlayerPrefs.SetInt( "HangLianaC", oldData._missionInfo[(int)OldDataIndex.MISSION_HANG_LIANA_C] );
		PlayerPrefs.SetInt( "CollectRainbowB", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_RAINBOW_B] );
		PlayerPrefs.SetInt( "DestroyBoarBlocksInRowA", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BOAR_BLOCKS_RN_A] );
		PlayerPrefs.SetInt( "CollectBananasD", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_BANANAS_D] );
		PlayerPrefs.SetInt( "DestroyBananaRockC", oldData._missionInfo[(int)OldDataIndex.MISSION_DESTROY_BANANA_ROCK_C] );
		PlayerPrefs.SetInt( "ReachMetersF", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_F] );
		PlayerPrefs.SetInt( "CollectBananasE", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_BANANAS_E] );
		PlayerPrefs.SetInt( "ReachMetersG", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_METERS_G] );
		PlayerPrefs.SetInt( "EnterUnderwaterArea", oldData._missionInfo[(int)OldDataIndex.MISSION_ENTER_UNDERWATER_AREA] );
		PlayerPrefs.SetInt( "Swim3Currents", oldData._missionInfo[(int)OldDataIndex.MISSION_TAKE_3_CURRENTS] );
		PlayerPrefs.SetInt( "Collect75BananasUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_75_BANANAS_UNDERWATER] );
		PlayerPrefs.SetInt( "CompleteRunUsingHat", oldData._missionInfo[(int)OldDataIndex.MISSION_COMPLETE_RUN_USING_HAT] );
		PlayerPrefs.SetInt( "ReachTreetopCaveUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_UNDERWATER_TREETOP_CAVE] );
		PlayerPrefs.SetInt( "Swim8Current", oldData._missionInfo[(int)OldDataIndex.MISSION_TAKE_8_CURRENTS] );
		PlayerPrefs.SetInt( "Reach500mUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_500M_UNDERWATER] );
		PlayerPrefs.SetInt( "Reach1000mUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_1000M_UNDERWATER] );
		PlayerPrefs.SetInt( "Reach3000mUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_REACH_3000M_UNDERWATER] );
		PlayerPrefs.SetInt( "CompleteRunUsingNewLeaf", oldData._missionInfo[(int)OldDataIndex.MISSION_COMPLETE_RUN_USING_NEW_LEAF] );
		PlayerPrefs.SetInt( "RideTurtle", oldData._missionInfo[(int)OldDataIndex.MISSION_RIDE_TURTLE] );
		PlayerPrefs.SetInt( "Collect150BananasUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_150_BANANAS_UNDERWATER] );
		PlayerPrefs.SetInt( "Collect300BananasUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT_300_BANANAS_UNDERWATER] );
		PlayerPrefs.SetInt( "EnterUnderwater2Times", oldData._missionInfo[(int)OldDataIndex.MISSION_ENTERUNDERWATER2TIMES] ); 
		PlayerPrefs.SetInt( "OpenTreasureChest", oldData._missionInfo[(int)OldDataIndex.MISSION_OPENTREASURECHEST] );
		PlayerPrefs.SetInt( "Collect1000BananaDoubleBananas", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT1000BANANASDOUBLEBANANAS] );
		PlayerPrefs.SetInt( "Knockover50ObstaclesRidingTurtle", oldData._missionInfo[(int)OldDataIndex.MISSION_KNOCKOVER50OBSTACLESRIDINGTURTLE] );
		PlayerPrefs.SetInt( "DontCollectBananasUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_DONTCOLLECTBANANASUNDERWATER] );
		PlayerPrefs.SetInt( "Collect2000Bananas", oldData._missionInfo[(int)OldDataIndex.MISSION_COLLECT2000BANANAS] );
		PlayerPrefs.SetInt( "RunIntoPiranhaBlowfishSquidOrder", oldData._missionInfo[(int)OldDataIndex.MISSION_RUNINTOPIRANHABLOWFISHSQUIDORDER] );
		PlayerPrefs.SetInt( "UseDivingEquipmentUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_USEDIVINGEQUIPMENTUNDERWATER] );
		PlayerPrefs.SetInt( "Run2000JungleHat", oldData._missionInfo[(int)OldDataIndex.MISSION_RUN2000JUNGLEHAT] ); 
		PlayerPrefs.SetInt( "Run1000CaveHat", oldData._missionInfo[(int)OldDataIndex.MISSION_RUN1000CAVEHAT] );
		PlayerPrefs.SetInt( "Make10EnemiesHitCrocodile", oldData._missionInfo[(int)OldDataIndex.MISSION_MAKE10ENEMIESHITCROCODILE] );
		PlayerPrefs.SetInt( "PassCurrentWithPiranha", oldData._missionInfo[(int)OldDataIndex.MISSION_PASSCURRENTWITHPIRANHA] );
        PlayerPrefs.SetInt( "Pass2CurrentWithPiranha", oldData._missionInfo[(int)OldDataIndex.MISSION_PASS2CURRENTWITHPIRANHA] );
        PlayerPrefs.SetInt( "Pass3CurrentWithPiranha", oldData._missionInfo[(int)OldDataIndex.MISSION_PASS3CURRENTWITHPIRANHA] );
        PlayerPrefs.SetInt( "DofgeEnemiesUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_DODGEENEMIESUNDERWATER] );
        PlayerPrefs.SetInt( "Electrocuted3Times", oldData._missionInfo[(int)OldDataIndex.MISSION_ELECTROCUTED3TIMES] );
        PlayerPrefs.SetInt( "PassCurrentHitObstacle", oldData._missionInfo[(int)OldDataIndex.MISSION_PASSECURRENTHITOBSTACLE] );
        PlayerPrefs.SetInt( "NeverTouchGround", oldData._missionInfo[(int)OldDataIndex.MISSION_NEVERTOUCHGROUND] );
        PlayerPrefs.SetInt( "SwipeDown20Times", oldData._missionInfo[(int)OldDataIndex.MISSION_SWIPEDOWN20TIMES] );
        PlayerPrefs.SetInt( "GlideNewlyLead500m", oldData._missionInfo[(int)OldDataIndex.MISSION_GLIDENEWLYLEAD500M] );
        PlayerPrefs.SetInt( "Hit3OrLessEnemiesRidingTurtle", oldData._missionInfo[(int)OldDataIndex.MISSION_HIT3ORLESSENEMIESRIDINGTURTLE] );
        PlayerPrefs.SetInt( "DontHitEnemy500mUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_DONTHITENEMY500MUNDERWATER] );
        PlayerPrefs.SetInt( "DontHitEnemy1000mUnderwater", oldData._missionInfo[(int)OldDataIndex.MISSION_DONTHITENEMY1000MUNDERWATER] );
        // None of these writes is flushed here; they reach disk through the PlayerPrefs.Save in
        // the next saveData call.
        PlayerPrefs.SetInt( "ObstaclesBananaDash60", oldData._missionInfo[(int)OldDataIndex.MISSION_OBSTACLESBANANADASH] );
	}
}
