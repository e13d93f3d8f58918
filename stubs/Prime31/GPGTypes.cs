// Stand-in for the Prime31 Play Game Services plug-in: the data it hands to the game.
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope
	{
		AllTime
	}

	public enum GPGAchievementType
	{
		Standard,
		Incremental
	}

	/// <summary>
	/// This stub has only two states; the plug-in also has a hidden state for achievements.
	/// </summary>
	public enum GPGAchievementState
	{
		Revealed,
		Unlocked
	}

	public enum GPGSnapshotConflictPolicy
	{
		MostRecentlyModified
	}

	public class GPGPlayerInfo
	{
		public string name;
	}

	public class GPGScore
	{
		public string leaderboardId;
		public string displayName;
		public long value;
	}

	public class GPGAchievementMetadata
	{
		public string achievementId;
		public string achievementDescription;
		public GPGAchievementType type;
		public GPGAchievementState state;
		public int completedSteps;
		public int numberOfSteps;
	}

	public class GPGSnapshot
	{
		public byte[] snapshotData;
	}

	public static class Utils
	{
		public static void logObject(object obj) => Debug.Log(obj);
	}
}
