/*
 * Keeps a cloud copy of the player's profile in Google Play Games saved-game snapshots and merges
 * it with the local profile. The copy is one Dictionary<int,int> serialized with BinaryFormatter,
 * keyed by ProfileData ordinal, with mission statuses at 1000 plus the mission index. A successful
 * load either seeds the dictionary from local data and uploads it (empty snapshot) or deserializes
 * it and raises shouldMerge. updateInMainMenu later polls that flag, may ask the player through a
 * popup, and runs mergeLocalDataWithCloud, which reconciles each group of values by its own rule
 * and writes the result back to both sides before uploading it. A custom binder limits which types
 * the deserializer will build.
 */
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Start, OnEnable and OnDisable carry Unity message names; the load and save handlers are driven
/// by static events on GPGManager.
/// </summary>
public class CloudManager : Singleton<CloudManager>
{
    /// <summary>
    /// Raised by a non-empty snapshot load or by forceMerge, and cleared by updateInMainMenu once
    /// it has acted on it.
    /// </summary>
    private bool shouldMerge
    {
        get;
        set;
    }

    /// <summary>
    /// Added to a mission index to form its dictionary key, e.g. mission 7 is stored under 1007,
    /// keeping mission entries in a different range from ProfileData ordinals as long as those stay
    /// below 1000.
    /// </summary>
    private const int MISSIONS_START_NUMBER = 1000;
    /// <summary>
    /// False until the first mergeLocalDataWithCloud call of this instance ends;
    /// setPlayerConfigdData reads it so that cloud config values overwrite local ones only during
    /// that first merge.
    /// </summary>
    private bool initialSyncCompleted = false;


    /// <summary>
    /// The data uploaded to and downloaded from the snapshot; a non-empty load replaces the whole
    /// dictionary, and every merge step writes the winning value back into it so the next upload
    /// carries it.
    /// </summary>
    private Dictionary<int, int> _profileDataCloud;
    private BinaryFormatter _binFormatter;

    private const string kMissions = "achievements";
    private const string kPlayerConfig = "playerConfig";
    private const string kCurrentMissions = "currentMissions";
    private const string kPlayerStats = "playerStats";
    private const string kItems = "playerItems";
    private const string kHats = "playerHats";
    private const string kParachutes = "playerParachutes";
    private const string kMegaBoosts = "megaBoosts";

    /// <summary>
    /// The binder is set here, before any load event can reach Deserialize, so every cloud payload
    /// passes through CloudDataBinder.
    /// </summary>
    private void Start()
    {
        _profileDataCloud = new Dictionary<int,int>();
        this._binFormatter = new BinaryFormatter();
        this._binFormatter.Binder = new CloudDataBinder();
        shouldMerge = false;
    }

    /// <summary>
    /// Starts true for each instance; it is cleared once the popup has been shown or once the
    /// profile records showICloudMsg as enabled, and after that merges run without asking.
    /// </summary>
    bool showMessageOnlyOnce = true;
    /// <summary>
    /// Polled from the main menu; does nothing unless a merge is pending, and returns at once while
    /// cloudEnabled holds the enabled state, which is the state set while the popup is open and
    /// kept if the player declines.
    /// </summary>
    public void updateInMainMenu()
    {
        if (ProfileManager.getData(ProfileData.cloudEnabled) == (int)ProfileStatus.enabled)
            return;
        
        // The merge itself is deferred to this point rather than done in the load handler, so
        // cloud data is only applied from the main menu.
        if(shouldMerge)
        {
            // showICloudMsg is set enabled either by an earlier popup or by the empty-snapshot
            // seeding path, so in both cases the player is not asked again.
            if (ProfileManager.getData(ProfileData.showICloudMsg) == (int)ProfileStatus.enabled)
            {
                showMessageOnlyOnce = false;
            }
            if (showMessageOnlyOnce)
            {
                // Setting cloudEnabled to enabled before the popup appears makes later calls
                // return at the top guard while the player has not answered yet.
                ProfileManager.setData(ProfileData.cloudEnabled, (int)ProfileStatus.enabled, true);
                ProfileManager.setData(ProfileData.showICloudMsg, (int)ProfileStatus.enabled, true);

                Singleton<PopupManager>.Instance.showPopup(PopupManager.PopupType.YES_NO_POPUP,
                "icloud_sync_alert",
                delegate
                {
                    // On Yes, completed is the state that lets mergeLocalDataWithCloud run its
                    // merge steps; the shop and info bar are refreshed afterwards because the
                    // merge may have changed owned items and banana counts.
                    ProfileManager.setData(ProfileData.cloudEnabled, (int) ProfileStatus.completed, true);

                    ProfileManager.setData(ProfileData.tutorialEnabled,(int) ProfileStatus.enabled, true);
                    mergeLocalDataWithCloud();
                    Singleton<ShopManager>.Instance.updateEquipment();
                    Singleton<GuiController>.Instance.setDirtyInfoBar();
                    ProfileManager.saveData(false);
                },
                delegate
                {
                    // On No, cloudEnabled stays at enabled, so this method keeps returning early
                    // and mergeLocalDataWithCloud skips its merge steps, though it still uploads
                    // the dictionary.
                    ProfileManager.setData(ProfileData.cloudEnabled, (int)ProfileStatus.enabled, true);
                },
                null, false);
                // Ensures the popup is raised at most once per instance even if shouldMerge is
                // raised again.
                showMessageOnlyOnce = false;
            }
            else
            {
                // The silent path merges immediately; the merge steps still only run when
                // cloudEnabled is unknown or completed.
                mergeLocalDataWithCloud();
                Singleton<ShopManager>.Instance.updateEquipment();
                Singleton<GuiController>.Instance.setDirtyInfoBar();
            }

            // Cleared on both paths, including the popup path, where the merge waits for the Yes
            // callback; the save on the next line therefore runs before the player has answered.
            shouldMerge = false;
            ProfileManager.saveData(false);
        }
    }

    /// <summary>
    /// Each handler is added here and removed in OnDisable, so a disabled instance receives no
    /// snapshot callbacks.
    /// </summary>
    void OnEnable()
    {
        GPGManager.saveSnapshotSucceededEvent += saveSnapshotSucceededEvent;
        GPGManager.saveSnapshotFailedEvent += saveSnapshotFailedEvent;
        GPGManager.loadSnapshotSucceededEvent += loadSnapshotSucceededEvent;
        GPGManager.loadSnapshotFailedEvent += loadSnapshotFailedEvent;
    }

    void OnDisable()
    {
        GPGManager.saveSnapshotSucceededEvent -= saveSnapshotSucceededEvent;
        GPGManager.saveSnapshotFailedEvent -= saveSnapshotFailedEvent;
        GPGManager.loadSnapshotSucceededEvent -= loadSnapshotSucceededEvent;
        GPGManager.loadSnapshotFailedEvent -= loadSnapshotFailedEvent;
    }

    /// <summary>
    /// Handles a finished snapshot load; its two branches either create the first cloud save or
    /// stage downloaded data for a later merge.
    /// </summary>
    void loadSnapshotSucceededEvent(GPGSnapshot snapshot)
    {
        Debug.Log("loadSnapshotSucceededEvent");
		Utils.logObject( snapshot );

        // A zero-length payload means nothing has been saved yet, so the cloud copy is built from
        // the current local profile and uploaded rather than merged.
        if (snapshot.snapshotData.Length == 0)
        {
            // Copies every local profile entry into the cloud dictionary under its ordinal.
            foreach(ProfileData profileData in ProfileManager._profileData.Keys)
            {
                // Keys an earlier load or merge left in the dictionary are overwritten.
                _profileDataCloud[(int)profileData] = ProfileManager._profileData[profileData];
            }

            int missionCount = MissionManager.getMissionsCount();
            for (int i = 0; i < missionCount; i++)
            {
                Mission currentMission = MissionManager.getMission(i);
                // Mission status is stored by its numeric value, e.g. a mission with index 3 and
                // status value 2 becomes entry 1003 = 2.
                _profileDataCloud[(int)currentMission._missionIndex + MISSIONS_START_NUMBER] = (int)currentMission._status;
            }

            // The upload happens only when the player is authenticated; otherwise the seeded
            // dictionary stays in memory only.
            saveSnapshotData();

            // Marks the player as already informed, so a later merge triggered by forceMerge runs
            // without the popup.
            ProfileManager.setData(ProfileData.showICloudMsg, (int)ProfileStatus.enabled, true);
        }
        else
        {
            // The binder rejects any type outside its allow-list by throwing a
            // SerializationException from Deserialize; on success the loaded dictionary replaces
            // the in-memory one and the merge waits for updateInMainMenu.
            MemoryStream memStream = new MemoryStream(snapshot.snapshotData);
            _profileDataCloud = (Dictionary<int, int>)this._binFormatter.Deserialize(memStream);
            shouldMerge = true;
        }

        // Reached on both branches and also from the failure handler, so the social manager is
        // told that loading has finished in every case that returns normally.
        BKSocialManager.Instance.onFinishCloudLoad();
    }

    /// <summary>
    /// A failed load leaves local data and the cloud dictionary unchanged and raises no merge.
    /// </summary>
    void loadSnapshotFailedEvent(string error)
    {
        Debug.Log("loadSnapshotFailedEvent: " + error);
        BKSocialManager.Instance.onFinishCloudLoad();
    }

    /// <summary>
    /// Save outcomes are only logged; nothing is retried or recorded in the profile.
    /// </summary>
    void saveSnapshotSucceededEvent()
    {
        Debug.Log("saveSnapshotSucceededEvent");
    }

    void saveSnapshotFailedEvent(string error)
    {
        Debug.Log("saveSnapshotFailedEvent: " + error);
    }

    /// <summary>
    /// Deletes the snapshot under the same name saveSnapshotData writes, only when authenticated;
    /// the in-memory dictionary is left as it is, so the next save uploads it again.
    /// </summary>
    public void resetCloudData()
    {
        if(BKSocialManager.Instance.isAuthenticated())
            PlayGameServices.deleteSnapshot("BKSave");
    }

    /// <summary>
    /// Runs the merge steps if the cloud state allows it, marks the first sync as done, and uploads
    /// the dictionary whether or not any step ran.
    /// </summary>
    public void mergeLocalDataWithCloud()
    {
        // A profile that has never been asked is promoted straight to completed, so a first merge
        // on such a profile runs without needing the popup's Yes.
        if (ProfileManager.getData(ProfileData.cloudEnabled) == (int)ProfileStatus.unknown)
        {
            ProfileManager.setData(ProfileData.cloudEnabled, (int)ProfileStatus.completed, false);
        }

        if (ProfileManager.getData(ProfileData.cloudEnabled) == (int)ProfileStatus.completed)
        {
            // mergePlayerConfig must run before initialSyncCompleted is set below, because its
            // config entries take the cloud value only while that flag is still false.
            mergePlayerConfig();
            mergeMissions();
            mergeBananaValue();
            mergePlayerStats();
            mergeMegaBoosts();
            mergeAchievements();
        }

        // The flag is set after the first call even when the merge steps were skipped, so a merge
        // that runs later in the same session keeps local config values.
        if (!initialSyncCompleted)
        {
            initialSyncCompleted = true;
        }
       
        // Uploads the dictionary after every call; when the steps were skipped it holds exactly
        // what was loaded or seeded.
        saveSnapshotData();
    }

    /// <summary>
    /// Merges one config flag: if the cloud has the key, the cloud value overwrites the local one
    /// during the first sync, and the local value overwrites the cloud one afterwards; a key
    /// missing from the cloud is filled from local.
    /// </summary>
    private void setPlayerConfigdData(IDictionary dict, string key, ProfileData profileData)
    {

        int localV = ProfileManager.getData(profileData);
        int id = (int) profileData;
        
        if (_profileDataCloud.ContainsKey(id))
        {
            if (!initialSyncCompleted)
            {
                ProfileManager.setData(profileData, _profileDataCloud[id], false);
            }
            else
            {
                _profileDataCloud[id] = localV;
            }
        }
        else
        {
            _profileDataCloud[id] = localV;
        }

    }

    /// <summary>
    /// Config flags follow the first-sync rule, the cumulative mission group is decided as a whole,
    /// and bestScore and missionSkipedDateSeconds keep whichever side holds the larger number.
    /// </summary>
    private void mergePlayerConfig()
    {
        IDictionary pConfigDict = getDictionaryFromKey(kPlayerConfig);

        const string p = "pc_";

        setPlayerConfigdData(pConfigDict, p + 0, ProfileData.isMagnetNew);
        setPlayerConfigdData(pConfigDict, p + 1, ProfileData.isRainbowNew);

        setPlayerConfigdData(pConfigDict, p + 3, ProfileData.caveShowMsg);
        setPlayerConfigdData(pConfigDict, p + 4, ProfileData.birdShowMsg);
        setPlayerConfigdData(pConfigDict, p + 5, ProfileData.hogShowMsg);
        setPlayerConfigdData(pConfigDict, p + 10, ProfileData.alreadyRated);
        setPlayerConfigdData(pConfigDict, p + 15, ProfileData.pipeShowMsg);
        setPlayerConfigdData(pConfigDict, p + 16, ProfileData.turtleShowMsg);
        setPlayerConfigdData(pConfigDict, p + 18, ProfileData.interstitialsOff);
        setPlayerConfigdData(pConfigDict, p + 19, ProfileData.snakeShowMsg);
        setCumulativeMissionData();
        calculateBest(pConfigDict, p + 20, ProfileData.bestScore);
        calculateBest(pConfigDict, p + 24, ProfileData.missionSkipedDateSeconds);
    }

    /// <summary>
    /// Decides which side has made more progress and takes the whole cumulative-mission group from
    /// that side, so the counters, pointer and reward index are never mixed between local and
    /// cloud.
    /// </summary>
    private void setCumulativeMissionData()
    {
        int rewardsId = (int)ProfileData.receivedRewards;
        int localRewards = ProfileManager.getData(ProfileData.receivedRewards);
        // A missing cloud entry is filled with the local value first, so when the cloud has
        // neither entry the two scores are equal and local wins.
        _profileDataCloud[rewardsId] = _profileDataCloud.ContainsKey(rewardsId) ? _profileDataCloud[rewardsId] : localRewards;
        int cloudRewards = _profileDataCloud[rewardsId];
        
        int missionsId = (int)ProfileData.completedMissionsSinceReward;
        int localMissions = ProfileManager.getData(ProfileData.completedMissionsSinceReward);
        _profileDataCloud[missionsId] = _profileDataCloud.ContainsKey(missionsId) ? _profileDataCloud[missionsId] : localMissions;
        int cloudMissions = _profileDataCloud[missionsId];

        // Each received reward counts as three missions; e.g. local 2 rewards and 1 mission gives
        // 7, cloud 1 reward and 2 missions gives 5, so local wins and its values are written into
        // the cloud dictionary.
        int localVal = localRewards*3+localMissions;
        int cloudVal = cloudRewards*3+cloudMissions;

        bool cloud = true;
        
        // Ties go to local.
        if (localVal >= cloudVal)
        {
            cloud = false;
        }


        // Each call either copies the cloud value into the profile or the local value into the
        // dictionary, depending on the single decision made above.
        setDataIfCloud(cloud, ProfileData.completedMissionsSinceReward);
        setDataIfCloud(cloud, ProfileData.currentRewardIndex);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionPointer);
        setDataIfCloud(cloud, ProfileData.receivedRewards);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter1);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter2);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter3);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter4);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter5);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter6);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter7);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter8);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter9);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter10);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter11);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter12);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter13);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter14);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter15);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter16);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter17);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter18);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter19);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter20);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter21);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter22);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter23);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter24);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter25);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter26);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter27);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter28);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter29);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter30);
        setDataIfCloud(cloud, ProfileData.cumulativeMissionCounter31);
    }

    /// <summary>
    /// With cloud chosen and the key present, the profile takes the cloud value; otherwise,
    /// including when cloud is chosen but that particular key is absent, the local value is copied
    /// into the dictionary.
    /// </summary>
    private void setDataIfCloud(bool cloud, ProfileData profileId)
    {
        if (cloud && _profileDataCloud.ContainsKey((int)profileId))
        {
            ProfileManager.setData(profileId, _profileDataCloud[(int)profileId], false);
            return;
        }
        else
        {
            _profileDataCloud[(int)profileId] = ProfileManager.getData(profileId);
        }
    }

    /// <summary>
    /// Returns null for every key; the result is only passed along as the dict argument of the
    /// merge helpers.
    /// </summary>
    private IDictionary getDictionaryFromKey(string key)
    {
        return null;

    }

    /// <summary>
    /// Each mission's status is merged by taking the higher numeric value, written directly into
    /// the mission through a ref parameter.
    /// </summary>
    private void mergeMissions()
    {
        int missionCount = MissionManager.getMissionsCount();

        IDictionary missionsDict = getDictionaryFromKey(kMissions);

        bool useOldValues = false;

        for (int i = 0; i < missionCount; i++)
        {
            Mission currentMission = MissionManager.getMission(i);
            const string m = "mi_";

            calculateBestForMision(missionsDict, m + ((int)currentMission._missionIndex), (int)currentMission._missionIndex, ref currentMission._status, useOldValues);
            // Set for every mission, whether or not its status changed during the merge.
            currentMission.statusChanged = true;
        }
    }

    /// <summary>
    /// Higher status value wins: local at or above cloud overwrites the cloud entry, otherwise the
    /// mission status is raised to the cloud value, e.g. local 1 against cloud 2 sets status to 2
    /// and leaves the entry at 2.
    /// </summary>
    private void calculateBestForMision(IDictionary dict, string key, int index, ref MissionStatus status, bool useOldValues)
    {
        int localV = (int)status;

        int id = index + MISSIONS_START_NUMBER;

        if (_profileDataCloud.ContainsKey(id))
        {
            int cloudV = _profileDataCloud[id];
            if (localV >= cloudV)
            {
                _profileDataCloud[id] = localV;
            }
            else
            {
                status = (MissionStatus)cloudV;
            }
        }
        else
        {
            _profileDataCloud[id] = localV;
        }

    }

    /// <summary>
    /// Max-merge for one profile value: e.g. local 120 against cloud 300 sets the profile to 300,
    /// local 500 against cloud 300 writes 500 to the dictionary; a missing cloud key takes the
    /// local value, and equal values change nothing.
    /// </summary>
    private void calculateBest(IDictionary dict, string key, ProfileData profileData)
    {

        int localV = ProfileManager.getData(profileData);
        int id = (int)profileData;

        if (_profileDataCloud.ContainsKey(id))
        {
            int cloudV = _profileDataCloud[id];
            if (localV >= cloudV)
            {
                _profileDataCloud[id] = localV;
            }
            else
            {
                ProfileManager.setData(profileData, cloudV, false);
            }
        }
        else
        {
            _profileDataCloud[id] = localV;
        }
    }

	/// <summary>
	/// Every player statistic, totals and bests alike, is merged with calculateBest, so no counter
	/// can drop below the value stored on either side; each call is independent, so their order
	/// does not affect the result.
	/// </summary>
	private void mergePlayerStats()
	{
        IDictionary playerStatsDict = getDictionaryFromKey(kPlayerStats);
		const string p = "ps_";
        calculateBest(playerStatsDict, p + 0, ProfileData.distanceTotal);
        calculateBest(playerStatsDict, p + 5, ProfileData.toucanDistanceTotal);
        calculateBest(playerStatsDict, p + 7, ProfileData.boarDistanceTotal);
        calculateBest(playerStatsDict, p + 9, ProfileData.caveDistanceTotal);
        calculateBest(playerStatsDict, p + 13, ProfileData.ropesRodeTotal);
        calculateBest(playerStatsDict, p + 14, ProfileData.destroyedRocksTotal);
        calculateBest(playerStatsDict, p + 16, ProfileData.lianaSweetSpotTotal);
        calculateBest(playerStatsDict, p + 17, ProfileData.timesEnteredTreetopTotal);
        calculateBest(playerStatsDict, p + 18, ProfileData.timesEnteredCaveTotal);
        calculateBest(playerStatsDict, p + 19, ProfileData.timesFellLavaPitTotal);
        calculateBest(playerStatsDict, p + 20, ProfileData.destroyedStalagtitesTotal);
        calculateBest(playerStatsDict, p + 21, ProfileData.destroyedDinosaurHeadsTotal);
        calculateBest(playerStatsDict, p + 22, ProfileData.waterBouncesTotal);
        calculateBest(playerStatsDict, p + 25, ProfileData.powerDashUsedTotal);
        calculateBest(playerStatsDict, p + 26, ProfileData.reviveUsedTotal);
        calculateBest(playerStatsDict, p + 27, ProfileData.rainbowBananaEatenTotal);
        calculateBest(playerStatsDict, p + 29, ProfileData.deathsBySmashingObstacleTotal);
        calculateBest(playerStatsDict, p + 30, ProfileData.destroyedObstaclesTotal);
        calculateBest(playerStatsDict, p + 31, ProfileData.destroyedBananaRocksTotal);
        calculateBest(playerStatsDict, p + 32, ProfileData.giraffeBouncesTotal);
        calculateBest(playerStatsDict, p + 33, ProfileData.jumpedFlowersTotal);
        calculateBest(playerStatsDict, p + 34, ProfileData.spiderWebTotal);
        calculateBest(playerStatsDict, p + 37, ProfileData.waterTotal);
        calculateBest(playerStatsDict, p + 38, ProfileData.deathsByBananaBallTotal);
        calculateBest(playerStatsDict, p + 40, ProfileData.timesRodeToucan);
        calculateBest(playerStatsDict, p + 41, ProfileData.timesRodeBoar);
        calculateBest(playerStatsDict, p + 15, ProfileData.glidedDistanceTotal);
        calculateBest(playerStatsDict, p + 28, ProfileData.grabbedMagnets);
        calculateBest(playerStatsDict, p + 35, ProfileData.batsTotal);
        calculateBest(playerStatsDict, p + 36, ProfileData.barrelTotal);
        calculateBest(playerStatsDict, p + 39, ProfileData.playingTime);
        calculateBest(playerStatsDict, p + 42, ProfileData.timesPlayed);
        calculateBest(playerStatsDict, p + 11, ProfileData.treetopDistanceTotal);
        calculateBest(playerStatsDict, p + 44, ProfileData.underwaterAccess);
        calculateBest(playerStatsDict, p + 45, ProfileData.grabbedTurtles);
        calculateBest(playerStatsDict, p + 46, ProfileData.treasuresTaken);
        calculateBest(playerStatsDict, p + 47, ProfileData.streamsTaken);
        calculateBest(playerStatsDict, p + 48, ProfileData.underwaterBanana);
        calculateBest(playerStatsDict, p + 49, ProfileData.underwaterDistance);
        calculateBest(playerStatsDict, p + 50, ProfileData.streamsWithPranha);
        calculateBest(playerStatsDict, p + 51, ProfileData.underwaterSwipedowns);
        calculateBest(playerStatsDict, p + 52, ProfileData.electrocutedByEel);
        calculateBest(playerStatsDict, p + 53, ProfileData.turtleKnocks);
        calculateBest(playerStatsDict, p + 54, ProfileData.jungleDistance);
        calculateBest(playerStatsDict, p + 55, ProfileData.crocodileHit);
        calculateBest(playerStatsDict, p + 56, ProfileData.bananaDash);
        calculateBest(playerStatsDict, p + 57, ProfileData.underwaterRainbowBanana);
        calculateBest(playerStatsDict, p + 58, ProfileData.crocodileBite);
        calculateBest(playerStatsDict, p + 59, ProfileData.piranhaBite);
        calculateBest(playerStatsDict, p + 60, ProfileData.blowfishHit);
        calculateBest(playerStatsDict, p + 24, ProfileData.doubleBananaUsed);
        calculateBest(playerStatsDict, p + 62, ProfileData.distanceWithScuba);
        calculateBest(playerStatsDict, p + 65, ProfileData.bananasWithDoubleBanana);
        calculateBest(playerStatsDict, p + 66, ProfileData.bananasWithTreasure);

        ///// BEST VALUES
        calculateBest(playerStatsDict, p + 1, ProfileData.bestDistance);
        calculateBest(playerStatsDict, p + 3, ProfileData.bananaBest);
        calculateBest(playerStatsDict, p + 6, ProfileData.toucanDistanceBest);
        calculateBest(playerStatsDict, p + 8, ProfileData.boarDistanceBest);
        calculateBest(playerStatsDict, p + 10, ProfileData.caveDistanceBest);
        calculateBest(playerStatsDict, p + 12, ProfileData.treetopDistanceBest);
        calculateBest(playerStatsDict, p + 64, ProfileData.capesBought);
        calculateBest(playerStatsDict, p + 63, ProfileData.hatsBought);
        
        calculateBest(playerStatsDict, p + 67, ProfileData.jumpedFrogsTotal);
		calculateBest(playerStatsDict, p + 68, ProfileData.swipedDownFrogsTotal);
		calculateBest(playerStatsDict, p + 69, ProfileData.upPassedCrabsTotal);
		calculateBest(playerStatsDict, p + 70, ProfileData.downPassedCrabsTotal);
		calculateBest(playerStatsDict, p + 71, ProfileData.sinkedCastlesTotal);
		calculateBest(playerStatsDict, p + 72, ProfileData.crabsTotal);
		calculateBest(playerStatsDict, p + 73, ProfileData.coconutsTotal);
		calculateBest(playerStatsDict, p + 75, ProfileData.avoidedBalloonsTotal);
		calculateBest(playerStatsDict, p + 76, ProfileData.distanceSnake);
        calculateBest(playerStatsDict, p + 77, ProfileData.beachDistanceBest);
		
        calculateBest(playerStatsDict, p + 78, ProfileData.beachDistanceTotal);
		calculateBest(playerStatsDict, p + 79, ProfileData.totalBalloons);
		calculateBest(playerStatsDict, p + 80, ProfileData.totalFrogJumps);
		calculateBest(playerStatsDict, p + 81, ProfileData.totalSnakes);
		calculateBest(playerStatsDict, p + 82, ProfileData.totalRockets);
		calculateBest(playerStatsDict, p + 83, ProfileData.totalSandCastles);
        calculateBest(playerStatsDict, p + 84, ProfileData.totalCanopyPlants);

		calculateBest(playerStatsDict, p + 85, ProfileData.grabbedMagnets);
        calculateBest(playerStatsDict, p + 86, ProfileData.glidedDistanceBest);
		
		calculateBest(playerStatsDict, p + 87, ProfileData.coconutDeathsTotal);
		
		calculateBest(playerStatsDict, p + 89, ProfileData.beachAccess);
		calculateBest(playerStatsDict, p + 90, ProfileData.beachBanana);
		calculateBest(playerStatsDict, p + 91, ProfileData.jungleBanana);
		calculateBest(playerStatsDict, p + 92, ProfileData.caveBanana);
		calculateBest(playerStatsDict, p + 93, ProfileData.treetopBanana);
	    calculateBest(playerStatsDict, p + 94, ProfileData.dashedObstacles);
	    calculateBest(playerStatsDict, p + 95, ProfileData.treetopBounces);
	    calculateBest(playerStatsDict, p + 126, ProfileData.scoreMultiplier);
	}

	/// <summary>
	/// The golden heart counts are taken together from one side: the side with more hearts acquired
	/// wins, and on a tie local wins unless the cloud has used more hearts.
	/// </summary>
	private void mergeMegaBoosts()
	{
		IDictionary megaBoostsDict = getDictionaryFromKey(kMegaBoosts);

		int heartsAcquired = ProfileManager.getData (ProfileData.goldenHeartAcquired);
		int heartsUsed = ProfileManager.getData ( ProfileData.goldenHeartUsed );

		// Cloud entries that are absent count as 0, so a profile with no cloud heart data keeps
		// its local values whenever its acquired count is 0 or more.
		int heartsAcquiredFromCloud = 0, heartsUsedFromCloud = 0;


		if( _profileDataCloud.ContainsKey( (int)ProfileData.goldenHeartAcquired ) )
		{	
			heartsAcquiredFromCloud= _profileDataCloud[(int)ProfileData.goldenHeartAcquired];
		}
		
		if( _profileDataCloud.ContainsKey( (int)ProfileData.goldenHeartUsed ) )
		{	
			heartsUsedFromCloud= _profileDataCloud[(int)ProfileData.goldenHeartUsed];
		}

		bool useLocalValues = true;

		// E.g. local 3 acquired and 1 used against cloud 3 acquired and 2 used reaches the tie
		// branch and picks the cloud, so the profile becomes 3 and 2.
		if( heartsAcquired > heartsAcquiredFromCloud )
		{
			useLocalValues = true;
		}
		else if( heartsAcquired == heartsAcquiredFromCloud )
		{
			if( heartsUsed >= heartsUsedFromCloud )
			{
				useLocalValues = true;
			}
			else
			{
				useLocalValues = false;
			}
		}
		else{
			useLocalValues = false;
		}

		if( useLocalValues )
		{
			_profileDataCloud[(int)ProfileData.goldenHeartAcquired] = heartsAcquired;
			_profileDataCloud[(int)ProfileData.goldenHeartUsed] = heartsUsed;
		}else{
			
			ProfileManager.setData( ProfileData.goldenHeartAcquired, heartsAcquiredFromCloud, false );
			ProfileManager.setData( ProfileData.goldenHeartUsed, heartsUsedFromCloud, false );
		}

		// timesPlayed was already max-merged in mergePlayerStats, so this call finds both sides
		// equal; the item counts and IAP total are max-merged too.
		calculateBest(megaBoostsDict, "goldenheartrun", ProfileData.timesPlayed);
		calculateBest(megaBoostsDict, "LuckyCharm", ProfileData.luckyCharmItem);
		calculateBest(megaBoostsDict, "MegaSale", ProfileData.megaSaleItem);
		calculateBest(megaBoostsDict, "GoldenBanana", ProfileData.goldenBananaItem);
		calculateBest(megaBoostsDict, "IAPs_Total", ProfileData.IAPsTotal);

	}

	/// <summary>
	/// Copies the local value into the dictionary unconditionally, overwriting any cloud entry.
	/// </summary>
	private void useLocalValue(IDictionary dict, string key, ProfileData profileData)
	{
		int localV = ProfileManager.getData(profileData);
		_profileDataCloud[(int)profileData] = localV;
	}

	/// <summary>
	/// Copies the cloud value into the profile when the key exists, otherwise fills the missing
	/// cloud entry from local.
	/// </summary>
	private void useCloudValue(IDictionary dict, string key, ProfileData profileData)
	{
		int localV = ProfileManager.getData(profileData);
		if (_profileDataCloud.ContainsKey((int)profileData))
		{
			ProfileManager.setData(profileData, _profileDataCloud[(int)profileData], false);
		}
		else
		{
			_profileDataCloud[(int)profileData] = localV;
		}
	}

    /// <summary>
    /// Routes one entry to useLocalValue or useCloudValue, so every item in the banana group
    /// follows the same side.
    /// </summary>
    private void updateBananaValuesWithCloudData(bool useLocalValues, IDictionary dict, string key, ProfileData profileData)
    {
        if (useLocalValues)
        {
            useLocalValue(dict, key, profileData);
        }
        else
        {
            useCloudValue(dict, key, profileData);
        }
    }
	
	/// <summary>
	/// Picks one side for all power-ups, utilities, hats, parachutes and the two banana counts by
	/// comparing banana totals, then applies that choice to each entry.
	/// </summary>
	private void mergeBananaValue()
	{
		IDictionary collectiblesDict = getDictionaryFromKey(kItems);
        IDictionary playerStatsDict = getDictionaryFromKey(kPlayerStats);
		const string p = "ps_";
		string bananaTotalKey = p + 2;
		string bananaCurrentKey = p + 4;
		
		bool useLocalValues = false;
		
        // If either banana entry is missing from the cloud, local wins for the whole group.
        if (_profileDataCloud.ContainsKey((int)ProfileData.bananaTotal) == false ||
            _profileDataCloud.ContainsKey((int)ProfileData.bananaCurrent) == false)
        {
            useLocalValues = true;
        }
        else
        {
            int bananaTotalCloud = _profileDataCloud[(int)ProfileData.bananaTotal];
            int bananaTotalLocal = ProfileManager.getData(ProfileData.bananaTotal);

            int bananaCurrentCloud = _profileDataCloud[(int)ProfileData.bananaCurrent];
            int bananaCurrentLocal = ProfileManager.getData(ProfileData.bananaCurrent);

            // Local wins on a higher total, or on an equal total when its current count is not
            // above the cloud's, e.g. both totals 500 with local 80 and cloud 120 keeps local; a
            // lower local total, or an equal total with a higher local current, takes the cloud
            // side.
            if (bananaTotalLocal > bananaTotalCloud)
            {
                useLocalValues = true;
            }

            if (bananaTotalLocal == bananaTotalCloud)
            {
                if (bananaCurrentLocal <= bananaCurrentCloud)
                {
                    useLocalValues = true;
                }
            }
        }

		string key;

		key = "pi_" + 0;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.bananaRainbowPowerup);
		
		key = "pi_" + 1;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.toucanPowerup);
        key = "pi_" + 2;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.magnetPowerup);
		key = "pi_" + 3;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.boarPowerup);
		key = "pi_" + 4;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.giraffePowerup);
		key = "pi_" + 5;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.glidePowerup);
		key = "pi_" + 6;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.oneUpUtil);
		key = "pi_" + 7;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.simpleBoostUtil);
		key = "pi_" + 8;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.doubleBoostUtil);
		key = "pi_" + 9;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.fullPowerBarUtil);
		key = "pi_" + 10;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.waterBounceUtil);
		key = "pi_" + 11;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.doubleBananasUtil);
		key = "pi_" + 12;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.turtlePowerup);
		key = "pi_" + 13;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.treasurePowerup);
        key = "pi_" + 14;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.bananaDashUtil);
        key = "pi_" + 15;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.snakePowerup);

		key = "ph_" + 0;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat1);
		
		key = "ph_" + 1;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat2);
		key = "ph_" + 2;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat3);
		key = "ph_" + 3;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat4);
		key = "ph_" + 4;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat5);
		key = "ph_" + 5;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat6);
		key = "ph_" + 6;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat7);
		key = "ph_" + 7;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat8);
		key = "ph_" + 8;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat9);
		key = "ph_" + 9;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat10);
		key = "ph_" + 10;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat11);
		key = "ph_" + 11;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat12);
		key = "ph_" + 12;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat13);
		key = "ph_" + 13;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat14);
		key = "ph_" + 14;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat15);
		key = "ph_" + 15;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat16);
		key = "ph_" + 16;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat17);
		key = "ph_" + 17;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat18);
		key = "ph_" + 18;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat19);
		key = "ph_" + 19;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat20);
		key = "ph_" + 20;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat21);
		key = "ph_" + 21;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat22);
		key = "ph_" + 22;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat23);
		key = "ph_" + 23;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat24);
		key = "ph_" + 24;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat25);
		key = "ph_" + 25;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat26);
		key = "ph_" + 26;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat27);
		key = "ph_" + 27;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat28);
		key = "ph_" + 28;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat29);
		key = "ph_" + 29;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat30);
		key = "ph_" + 30;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat31);
		key = "ph_" + 31;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat32);
		key = "ph_" + 32;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat33);
		key = "ph_" + 33;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat34);
		key = "ph_" + 34;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat35);
		key = "ph_" + 35;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat36);
		key = "ph_" + 36;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat37);
		key = "ph_" + 37;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.hat38);

		key = "pp_" + 0;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute1);
		
		key = "pp_" + 1;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute2);
		key = "pp_" + 2;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute3);
		key = "pp_" + 3;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute4);
		key = "pp_" + 4;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute5);
		key = "pp_" + 5;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute6);
		key = "pp_" + 6;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute7);
		key = "pp_" + 7;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute8);
		key = "pp_" + 8;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute9);
		key = "pp_" + 9;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute10);
		key = "pp_" + 10;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute11);
		key = "pp_" + 11;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute12);
		key = "pp_" + 12;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute13);
		key = "pp_" + 13;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute14);
		key = "pp_" + 14;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute15);
		key = "pp_" + 15;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute16);
		key = "pp_" + 16;
        updateBananaValuesWithCloudData(useLocalValues, collectiblesDict, key, ProfileData.parachute17);
		
        // Called after hat and parachute values may have been replaced by cloud values, before the
        // banana counts are written.
        Singleton<ShopManager>.Instance.equipDefaultParachuteIfNoneEquipped();

        // The banana counts are applied last; the side was decided before any entry changed, so
        // this order does not alter the choice.
        updateBananaValuesWithCloudData(useLocalValues, playerStatsDict, bananaTotalKey, ProfileData.bananaTotal);
        updateBananaValuesWithCloudData(useLocalValues, playerStatsDict, bananaCurrentKey, ProfileData.bananaCurrent);
        
	}

	private void mergeAchievements()
	{
			
	}
	
	/// <summary>
	/// Serializes the whole dictionary and saves it under the fixed snapshot name, only when
	/// authenticated; otherwise nothing is saved or queued.
	/// </summary>
	private void saveSnapshotData()
	{
        if (BKSocialManager.Instance.isAuthenticated())
        {
            MemoryStream memStream = new MemoryStream();
            this._binFormatter.Serialize(memStream, this._profileDataCloud);
            // MostRecentlyModified asks Play Games to resolve a conflicting snapshot by keeping
            // the most recently changed version.
            PlayGameServices.saveSnapshot("BKSave", true, memStream.ToArray(), "Banana Kong main save", GPGSnapshotConflictPolicy.MostRecentlyModified);
        }
	}

	/// <summary>
	/// Raises the same flag a non-empty load does; the merge runs at the next updateInMainMenu
	/// against whatever the dictionary currently holds.
	/// </summary>
	public void forceMerge()
	{
		shouldMerge = true;
	}

    /// <summary>
    /// Consulted by BinaryFormatter for every type named in a cloud payload; it returns a type only
    /// when the allow-list accepts it and throws for anything else.
    /// </summary>
    private sealed class CloudDataBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // With throwOnError false, an unresolvable name yields null and is rejected by the
            // same check as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !isAllowedType(type))
                throw new SerializationException("Unexpected type in cloud save: " + typeName);
            return type;
        }

        /// <summary>
        /// Accepts int, arrays whose element type is allowed, and generic types in
        /// System.Collections.Generic whose type arguments are all int; e.g.
        /// Dictionary&lt;int,int&gt; and KeyValuePair&lt;int,int&gt;[] pass, while string or
        /// List&lt;string&gt; fail.
        /// </summary>
        private static bool isAllowedType(Type type)
        {
            // Recursion unwraps one array level at a time, so int[][] is checked down to int.
            if (type.IsArray)
                return isAllowedType(type.GetElementType());
            if (type == typeof(int))
                return true;
            // Non-generic types other than int, and generic types from any other namespace, stop
            // here.
            if (!type.IsGenericType || type.Namespace != "System.Collections.Generic")
                return false;
            foreach (Type argument in type.GetGenericArguments())
            {
                if (argument != typeof(int))
                    return false;
            }
            return true;
        }
    }
}
