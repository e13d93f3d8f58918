using System.Collections.Generic;

/// <summary>
/// Platform back end of the social layer (sign-in, leaderboards, achievements) behind BKSocialManager.
/// </summary>
public interface BKSocialInterface
{
	void init();
	void onDisable();
	void showLoginPopup();
	bool isAuthenticated();
	void authenticate();
	void login();
	void onFinishCloudLoad();
	void showLeaderboards();
	void showLeaderboard(string leaderboardName);
	void publishScore(int score, string leaderboard);
	List<BKLeaderboardData> getFriendScores(string leaderboard);
	void showAchievements();
	BKAchievementData getAchievementData(string id);
	bool isAchievementComplete(string id);
	bool unlockAchievement(string id);
	bool updateAchievementStatus(string id, double currentValue);
}
