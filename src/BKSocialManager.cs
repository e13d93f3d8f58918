/*
 * Singleton front end that owns one BKAndroidSocialManager and forwards sign-in, leaderboard and
 * achievement calls to it. It maps leaderboard names to service ids, and when a screen is
 * requested while signed out it falls back to interactive login. Start creates the manager and may
 * show the connecting popup. The manager's init runs only when GameLogic raises onLateGameStart,
 * which also hooks OnUpdate into the game loop. Each update either polls for friend scores every
 * five seconds until a list arrives, or places friend score tabs from a fixed pool along the track
 * and hides them once passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BKSocialManager : Singleton<BKSocialManager> {
  public const string DISTANCE_LEADERBOARD = "leaderboard_bananakong_distance";
  private BKSocialInterface activeSocialManager;
  /// <summary>
  /// Index of the next entry in currentScores to show. It is reset to 0 together with the pool.
  /// </summary>
  private int scoreTabCurrentIndex = 0;
  public FriendTabElement[] friendScorePool;
  /// <summary>
  /// Null until getFriendScores returns a list. Once set it is not fetched again, and the tabs only
  /// advance through it.
  /// </summary>
  private List<BKLeaderboardData> currentScores;
  private float currentWait;
  private float FRIEND_SCORE_WAIT = 5;
  private bool showIngameScoreTabs = false;
  private MainCharacter mainCharacterInstance = null;

  void OnEnable()
  {
    GameLogic.onLateGameStart += initManager;
    initSocialObjects();
  }

  void OnDisable()
  {
    GameLogic.onLateGameStart -= initManager;
    GameLogic.onUpdate -= OnUpdate;
    if(activeSocialManager != null)
      activeSocialManager.onDisable();
  }

  /// <summary>
  /// Creates the manager, so initManager depends on Start having run first. OnDisable checks for
  /// null in case it has not.
  /// </summary>
  void Start()
  {
    activeSocialManager = new BKAndroidSocialManager();

    if(!Constants.useHQ)
    {
      //silent login authentication. dont want another button to press.
      if(!Constants.hasLowMemory)
      {
        activeSocialManager.showLoginPopup();
      }else
      {
        ProfileManager.setData(ProfileData.cloudEnabled, 1, true);
      }
    }
  }

  void OnUpdate()
  {
    updateIngameSocialObjects();
  }

  public void initManager()
  {
    // Subscribes the manager to service events and may start silent sign-in.
    activeSocialManager.init();
    mainCharacterInstance = Singleton<GameLogic>.Instance.mainChar;
    // Tabs are shown only when tutorialEnabled holds 1; setShowIngameScoreTabs can change this
    // later.
    showIngameScoreTabs = ProfileManager.getData(ProfileData.tutorialEnabled) == 1 ? true : false;
    GameLogic.onUpdate += OnUpdate;
  }

  public void initSocialObjects()
  {
    resetSocialElements();
  }

  public void resetSocialElements()
  {
    scoreTabCurrentIndex = 0;

    for(int i = 0; i < friendScorePool.Length; i++)
    {
      GameObject go = friendScorePool[i].gameObject;

      if(go.activeInHierarchy)
        go.SetActive(false);
    }
  }

  public void setShowIngameScoreTabs(bool value)
  {
    showIngameScoreTabs = value;
  }

  public void updateIngameSocialObjects()
  {
    if(currentScores != null)
    {
      if(showIngameScoreTabs)
      {
        // Check if we have enough score to show another one
        if(scoreTabCurrentIndex < currentScores.Count)
        {
          // A score maps to score*46 track units and appears once that is below the camera's right
          // edge plus one width, scaled by 100. For example, score 10 gives 460, shown once
          // (cameraRight + cameraWidth)*100 exceeds 460.
          float cameraPos = (Singleton<BKCamera>.Instance.cameraRight + Singleton<BKCamera>.Instance.cameraWidth) * 100;
          BKLeaderboardData sObject = currentScores[scoreTabCurrentIndex];
          float distanceAway = (float)sObject.score * 23 * 2;
          if(distanceAway < cameraPos)
          {
            FriendTabElement friendTab = getAvailableScoreTab();
            if(friendTab != null)
            {
              friendTab.transform.parent.gameObject.SetActive(true);
              friendTab.gameObject.SetActive(true);
              friendTab.score = (int)sObject.score;
              friendTab.playerNameLabel.text = sObject.name;
              scoreTabCurrentIndex++;
            }
          }
        }

        // Reorganize Tabs position
        for(int i = 0; i < friendScorePool.Length; i++)
        {
          FriendTabElement friendTab = friendScorePool[i];
          if(friendTab.gameObject.activeInHierarchy)
          {
            float charPos = mainCharacterInstance.getPosition().x * 100;
            float fTabPos = friendTab.score * 23 * 2;
            float distanceAway = fTabPos - charPos;
            // A tab's x is 0.6 of its gap to the character. Score 10 with the character at x 2
            // gives (460 - 200) * 0.6 = 156.
            float x = distanceAway * 0.6f;

            Vector3 pos = friendTab.gameObject.transform.localPosition;
            friendTab.gameObject.transform.localPosition = new Vector3(x, pos.y, pos.z);
          }
        }
      }

      // Check if we have passed tabs, then remove
      float cameraLeft = Singleton<BKCamera>.Instance.cameraLeft * 100;
      // Runs even when tabs are turned off. A tab is hidden once its point is more than 300 units
      // behind the scaled left edge, which frees it for getAvailableScoreTab.
      for(int i = 0; i < friendScorePool.Length; i++)
      {
        FriendTabElement friendTab = friendScorePool[i];
        float distanceAway = friendTab.score * 23 * 2;
        if(friendTab.gameObject.activeInHierarchy && distanceAway < cameraLeft - 300)
          friendTab.gameObject.SetActive(false);
      }
    }else
    {
      // currentWait starts at 0, so the first frame queries at once. After a null result it waits
      // FRIEND_SCORE_WAIT seconds of unscaled time, so the countdown also runs while the time
      // scale is 0.
      if(currentWait <= 0)
      {
        currentScores = activeSocialManager.getFriendScores(DISTANCE_LEADERBOARD);
        currentWait = FRIEND_SCORE_WAIT;
      }else
      {
        currentWait -= Time.unscaledDeltaTime;
      }
    }
  }

  /// <summary>
  /// Any inactive pool entry counts as free; returns null when all are active.
  /// </summary>
  private FriendTabElement getAvailableScoreTab()
  {
    for(int i = 0; i < friendScorePool.Length; i++)
    {
      FriendTabElement friendTab = friendScorePool[i];
      if(!friendTab.gameObject.activeInHierarchy) return friendTab;
    }
    return null;
  }

  public bool isAuthenticated()
  {
    return activeSocialManager.isAuthenticated();
  }

  public void authenticate()
  {
    activeSocialManager.authenticate();
  }

  public void publishScore(int score, String leaderboardName)
  {
    activeSocialManager.publishScore(score, Constants.getRealServiceID(leaderboardName));
  }

  public void showLeaderboards()
  {
    // The screen methods fall back to interactive login when signed out.
    if(isAuthenticated())
    {
      activeSocialManager.showLeaderboards();
    }else
    {
      login();
    }
  }

  public void showLeaderboard(String leaderboardName)
  {
    if(isAuthenticated())
    {
      activeSocialManager.showLeaderboard(Constants.getRealServiceID(leaderboardName));
    }else
    {
      login();
    }
  }

  public bool updateAchievementStatus(BKAchievement achievement, double currentValue)
  {
    return activeSocialManager.updateAchievementStatus(achievement.serviceID, currentValue);
  }

  public bool unlockAchievement(BKAchievement achievement)
  {
    return activeSocialManager.unlockAchievement(achievement.serviceID);
  }

  public void showAchievements()
  {
    if(isAuthenticated())
    {
      activeSocialManager.showAchievements();
    }else
    {
      login();
    }
  }

  public BKAchievementData getAchievementData(String id)
  {
    return activeSocialManager.getAchievementData(id);
  }

  public bool isAchievementComplete(String achievementID)
  {
    return activeSocialManager.isAchievementComplete(achievementID);
  }

  /// <summary>
  /// Reads the achievement's own data rather than the service cache, and needs no sign-in.
  /// </summary>
  public bool isAchievementComplete(BKAchievement achievement)
  {
    return achievement.data.getProgress() >= 100;
  }

  public void login()
  {
    activeSocialManager.login();
  }

  public void onFinishCloudLoad()
  {
    activeSocialManager.onFinishCloudLoad();
  }
}
