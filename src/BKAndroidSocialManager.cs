/*
 * Wraps the Play Game Services plugin behind BKSocialInterface for sign-in, leaderboards and
 * achievements. init subscribes to the plugin's events and may start a silent sign-in. Sign-in
 * results set isLoggedIn, which gates the calls that reach the service, and they end the
 * connecting popup by clearing _popupWaiting. Metadata reload events fill two local caches that
 * lookups and friend-score queries read: achievement data and the distance leaderboard's scores. A
 * saved opt-out flag is set on cancel or sign-out and cleared on success, and it decides whether
 * startup tries silent sign-in.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
public class BKAndroidSocialManager : BKSocialInterface {
  /// <summary>
  /// Built once from the achievement metadata reload. While it is null, every lookup returns null.
  /// </summary>
  private BKAchievementData[] achievementData;
  /// <summary>
  /// Scores of the distance leaderboard from the first score load. Until they arrive,
  /// getFriendScores returns null.
  /// </summary>
  private BKLeaderboardData[] leaderboardData;
  private bool isLoggedIn = false;

  /// <summary>
  /// True while the connecting popup is up. A sign-in result, a sign-out or the end of a cloud load
  /// clears it, and updateWaitPopup reports that.
  /// </summary>
  private bool _popupWaiting = false;
  /// <summary>
  /// Marks the sign-in started by init, so the finish-connecting analytics event is sent only for
  /// that attempt.
  /// </summary>
  private bool _firstLoading = false;

  public static bool DEBUG = false;

  /// <summary>
  /// Subscribes to the service events, then starts silent sign-in unless the device has low memory
  /// or the stored flag says the player opted out.
  /// </summary>
  public void init()
  {
      GPGManager.reloadDataForKeySucceededEvent += reloadDataSucceed;
      GPGManager.reloadDataForKeyFailedEvent += reloadDataFailed;
      GPGManager.authenticationSucceededEvent += loginSucceedEvent;
      GPGManager.authenticationFailedEvent += loginFailedEvent;
      GPGManager.userSignedOutEvent += logoutEvent;

    //avoidStartSignIn: 0(donot avoid) 1(avoid)
    int avoidStartSignIn = ProfileManager.getData(ProfileData.avoidStartSignIn);
    // A stored value outside 0..1 is reset to 0 and saved, which allows silent sign-in.
    if(avoidStartSignIn < 0 || avoidStartSignIn > 1)
    {
      avoidStartSignIn = 0;
      ProfileManager.setData(ProfileData.avoidStartSignIn, avoidStartSignIn, true);
    }

    if(!Constants.hasLowMemory && avoidStartSignIn == 0)
    {
      _firstLoading = true;
      authenticate();
    }
  }

  public void onDisable()
  {
      // Must mirror the subscriptions in init and a score listener still waiting; the handlers
      // touch this instance's state after it is disabled otherwise.
      GPGManager.reloadDataForKeySucceededEvent -= reloadDataSucceed;
      GPGManager.reloadDataForKeyFailedEvent -= reloadDataFailed;
      GPGManager.authenticationSucceededEvent -= loginSucceedEvent;
      GPGManager.authenticationFailedEvent -= loginFailedEvent;
      GPGManager.userSignedOutEvent -= logoutEvent;
      GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
  }

  /*
    * LeaderBoards
    */
  public void showLeaderboards()
  {
    if(!checkAuthentication()) return;

    PlayGameServices.showLeaderboards();
  }

  public void showLeaderboard(String leaderboardName)
  {
    if(!checkAuthentication()) return;

    PlayGameServices.showLeaderboard(leaderboardName);
  }

  public void publishScore(int score, String leaderboard)
  {
    if(!checkAuthentication()) return;

    PlayGameServices.submitScore(leaderboard, score, string.Empty);
  }

  /// <summary>
  /// Returns the scores on the given leaderboard other than the local player's, matched by display
  /// name ignoring case, in ascending score order. The name is mapped with
  /// Constants.getRealServiceID to match the stored leaderboardID. The result is null while no
  /// scores are loaded.
  /// </summary>
  public List<BKLeaderboardData> getFriendScores(String leaderboard)
  {
    if(leaderboardData != null)
    {
      String realLeaderboardName = Constants.getRealServiceID(leaderboard);

      int numScores = 0;

      int i;
      for(i = 0; i < leaderboardData.Length; i++)
      {
        if(String.Compare(leaderboardData[i].leaderboardID, realLeaderboardName, StringComparison.OrdinalIgnoreCase) == 0)
          numScores++;
      }

      List<BKLeaderboardData> arrayList = new List<BKLeaderboardData>();

      for(i = 0; i < leaderboardData.Length; i++)
      {
        if(String.Compare(leaderboardData[i].leaderboardID, realLeaderboardName, StringComparison.OrdinalIgnoreCase) == 0
           && String.Compare(leaderboardData[i].name, PlayGameServices.getLocalPlayerInfo().name, StringComparison.OrdinalIgnoreCase) != 0)
        {
          arrayList.Add(leaderboardData[i]);
        }
      }

      // Ascending order matters: BKSocialManager shows these one by one from index 0 as the run
      // gets farther.
      arrayList.Sort((x, y) => (int)x.score - (int)y.score);

      return arrayList;
    }

    return null;
  }

  /*
    * Achievements
    */
  public BKAchievementData getAchievementData(String id)
  {
    if(achievementData == null) return null;

    String realAchievementID = Constants.getRealServiceID(id);

    int achievementDataLength = achievementData.Length;
    for(int i = 0; i < achievementDataLength; i++)
    {
      BKAchievementData currentData = achievementData[i];
      if(currentData != null)
      {
        if(currentData.id == id || currentData.id == realAchievementID)
        {
          return currentData;
        }
      }
    }

    return null;
  }

  //Unlockable achievements
  public bool unlockAchievement(String id)
  {
    return updateAchievementStatus(id, 100d);
  }

  /// <summary>
  /// Returns false when signed out, when the value is 0 or less, for an unknown id, or for an
  /// unlockable that does not reach 100. The local achievementData hides the field of the same
  /// name.
  /// </summary>
  public bool updateAchievementStatus(String id, double currentValue)
  {
    if(DEBUG) Debug.Log("BKAndroidSocialManager: reportAchievementIncrement " + id + "-" + currentValue);

    if(!checkAuthentication()) return false;

    if(currentValue <= 0)
    {
      if(DEBUG) Debug.Log("BKAndroidSocialManager: " + id + " incrementValue cant be lower than 1.");
      return false;
    }

    BKAchievementData achievementData = getAchievementData(id);

    if(achievementData == null)
    {
      if(DEBUG) Debug.Log("BKAndroidSocialManager: Achievement data was null.");
      return false;
    }

    if(achievementData.id == null)
    {
      if(DEBUG) Debug.Log("BKAndroidSocialManager: " + id + " Achievement id is not correctly set.");
      return false;
    }

    // Progress is read before and after setProgress, so the service gets only the whole-step
    // difference. With an old value of 3.0 and a new one of 7.5, it sends (int)7.5 - (int)3.0 = 4
    // steps.
    double currentProgress = achievementData.getProgress();
    achievementData.setProgress(currentValue); // This will not happen if it's unlockable achievement, below step is only for incrementable achievement.
    currentValue = achievementData.getProgress(); // validated achievement progress (max 100.0 for unlockable achievement)


    switch(achievementData.type)
    {
      case BKAchievementType.INCREMENTABLE:
        int incrementValue = (int)currentValue - (int)currentProgress;
        if(DEBUG) Debug.Log("BKAndroidSocialManager: Achievement " + id + " new progress is set to " + currentValue + " from " + currentProgress + ".");
        // A difference of zero or less sends nothing but still returns true.
        if(incrementValue > 0)
        {
          PlayGameServices.incrementAchievement(achievementData.id, incrementValue);
          if(DEBUG) Debug.Log("BKAndroidSocialManager: Achievement " + id + " increasing " + incrementValue + ".");
        }
        return true;
      case BKAchievementType.UNLOCKABLE:
        if(currentValue >= 100)
        {
          PlayGameServices.unlockAchievement(achievementData.id, true);
          if(DEBUG) Debug.Log("BKAndroidSocialManager: Achievement " + id + " has been unlocked.");
          return true;
        }
        // Below 100, an unlockable falls through to return false.
        break;
    }

    return false;
  }

  public void showAchievements()
  {
    if(!checkAuthentication()) return;

    PlayGameServices.showAchievements();
  }

  /// <summary>
  /// Needs no sign-in and reads the cached progress. An unknown id, or data not loaded yet, reports
  /// true.
  /// </summary>
  public bool isAchievementComplete(String id)
  {
    BKAchievementData data = getAchievementData(id);
    if(data != null)
    {
      bool result = data.getProgress() >= 100;
      if(DEBUG) Debug.Log("BKAndroidSocialManager: Achievement " + data.id + " status: " + result);
      return result;
    }

    if(DEBUG) Debug.Log("BKAndroidSocialManager: " + id + " achievement does not exist " + id);
    return true;
  }

  /*
     * Authentication 
     */
  public void login()
  {
    // Interactive sign-in, unlike authenticate, which tries silently. Both show the waiting popup
    // first.
    showLoginPopup();
    PlayGameServices.authenticate();
  }

  public void authenticate()
  {
    showLoginPopup();
    PlayGameServices.attemptSilentAuthentication();
  }

  public void showLoginPopup()
  {
    // Returns early when signed in, opted out, already waiting or in HQ mode, so repeated calls
    // open at most one popup.
    if(isLoggedIn || ProfileManager.getData(ProfileData.avoidStartSignIn) == 1 || _popupWaiting || Constants.useHQ)
      return;
    _popupWaiting = true;
    PopupManager.Instance.showPopup("ctConnectingToGooglePlay",
                                    null,
                                    updateWaitPopup,
                                    null,
                                    finishWaitPopup,
                                    null,
                                    false);
  }

  /// <summary>
  /// Given to the popup as its update callback. It reports true once _popupWaiting has been cleared
  /// elsewhere.
  /// </summary>
  private bool updateWaitPopup()
  {
    return !_popupWaiting;
  }

  private void finishWaitPopup()
  {
    PopupManager.Instance.closePopup();
    _popupWaiting = false;
  }

  private bool checkAuthentication()
  {
    if(!isAuthenticated())
    {
      return false;
    }
    return true;
  }

  public bool isAuthenticated()
  {
    return isLoggedIn;
  }

  private void reloadDataSucceed(string key)
  {
    switch(key)
    {
      // Scores are requested only for the distance leaderboard and only while none are cached.
      // Removing the handler before adding it keeps a single subscription if metadata reloads
      // before the scores arrive.
      case "GPGModelAllLeaderboardMetadataKey":
        // no score?
        if(leaderboardData == null)
        {
          GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
          GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
          String realLeaderboardName = Constants.getRealServiceID("leaderboard_bananakong_distance");
          PlayGameServices.loadScoresForLeaderboard(realLeaderboardName, GPGLeaderboardTimeScope.AllTime, true, true);
        }
        break;
      case "GPGModelAllAchievementMetadataKey":
        // Built only once; later reloads keep the first snapshot.
        if(achievementData == null)
        {
          List<GPGAchievementMetadata> achievementList = PlayGameServices.getAllAchievementMetadata();

          achievementData = new BKAchievementData[achievementList.Count];
          for(int i = 0; i < achievementList.Count; i++)
          {
            GPGAchievementMetadata achievement = achievementList[i];
            BKAchievementData data = new BKAchievementData();
            data.id = achievement.achievementId;

            switch(achievement.type)
            {
              // A standard achievement gets a 100-step scale, 0 or 100 depending on whether it is
              // unlocked; an incremental one keeps the service's step counts.
              case GPGAchievementType.Standard:
              default:
                data.type = BKAchievementType.UNLOCKABLE;
                data.completedSteps = (achievement.state == GPGAchievementState.Unlocked) ? 100: 0;
                data.numberOfSteps = 100;
                break;
              case GPGAchievementType.Incremental:
                data.type = BKAchievementType.INCREMENTABLE;
                data.completedSteps = achievement.completedSteps;
                data.numberOfSteps = achievement.numberOfSteps;
                break;
            }
            // Saving
            achievementData[i] = data;
            if(DEBUG) Debug.Log("BKAndroidSocialManager: description: "+ achievement.achievementDescription +" -completed "+ achievement.completedSteps +" -total "+ achievement.numberOfSteps + " -state "+achievement.state);
          }

          // Runs after the array is complete, so the achievement manager sees every entry.
          BKAchievementManager.initAchievements();
        }
        break;
    }
  }

  private void loadScoresSucceededEvent(List<GPGScore> scoreList)
  {
    // Unsubscribes itself, so only the first score result after a request is stored.
    GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
    leaderboardData = new BKLeaderboardData[scoreList.Count];
    for(int i = 0; i < scoreList.Count; i++)
    {
      GPGScore score = scoreList[i];
      BKLeaderboardData leardData;
      leardData = new BKLeaderboardData();
      leardData.leaderboardID = score.leaderboardId;
      leardData.score = score.value;
      leardData.name = score.displayName;
      leaderboardData[i] = leardData;
    }
  }

  private void reloadDataFailed(string key)
  {
    switch(key)
    {
      case "GPGModelAllLeaderboardMetadataKey":
        break;
      case "GPGModelAllAchievementMetadataKey":
        break;
    }
  }

  /// <summary>
  /// Success clears the opt-out flag. If cloudEnabled holds 0 or 2, it is set to 2 and the save
  /// snapshot loads, and onFinishCloudLoad later ends the popup and sends the first-load analytics.
  /// Otherwise both are finished here.
  /// </summary>
  private void loginSucceedEvent(string key)
  {
    isLoggedIn = true;
    ProfileManager.setData(ProfileData.avoidStartSignIn, 0, true);

    if(ProfileManager.getData(ProfileData.cloudEnabled) == 2 || ProfileManager.getData(ProfileData.cloudEnabled) == 0)
    {
      ProfileManager.setData(ProfileData.cloudEnabled, 2, true);
      PlayGameServices.loadSnapshot("BKSave");
    }else
    {
      _popupWaiting = false;
      if(_firstLoading)
      {
        FlurryUtil.Instance.logEvent(FlurryUtil.Event.id110_Finish_Connecting_GameServices);
        AnalyticsManager.instance.RegisterEvent("Flow", "Finish Connecting", "110_Finish_Connecting_GameServices");
        AnalyticsManager.instance.forceSendData();
      }
      _firstLoading = false;
    }

    ProfileManager.saveData(false);
  }

  private void loginFailedEvent(string key)
  {
    Debug.Log("loginFailedEvent key:"+key);
    // Only a cancel sets the opt-out flag, so later launches skip silent sign-in; other failures
    // leave it as it was.
    if(key == "Canceled")
    {
      ProfileManager.setData(ProfileData.avoidStartSignIn, 1, true);
      ProfileManager.saveData(false);
    }
    isLoggedIn = false;
    _popupWaiting = false;
    _firstLoading = false;
  }

  private void logoutEvent()
  {
    Debug.Log("logoutEvent");
    // Signing out counts as opting out of automatic sign-in at the next launch.
    ProfileManager.setData(ProfileData.avoidStartSignIn, 1, true);
    ProfileManager.saveData(false);
    isLoggedIn = false;
    _popupWaiting = false;
    _firstLoading = false;
  }

  /// <summary>
  /// Finishes the popup wait and first-connect analytics that loginSucceedEvent defers while the
  /// snapshot loads.
  /// </summary>
  public void onFinishCloudLoad()
  {
    _popupWaiting = false;
    if(_firstLoading)
    {
      FlurryUtil.Instance.logEvent(FlurryUtil.Event.id110_Finish_Connecting_GameServices);
      AnalyticsManager.instance.RegisterEvent("Flow", "Finish Connecting", "110_Finish_Connecting_GameServices");
      AnalyticsManager.instance.forceSendData();
    }
    _firstLoading = false;
  }
}
