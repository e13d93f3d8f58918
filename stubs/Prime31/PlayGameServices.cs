// Stand-in for the Prime31 Play Game Services plug-in: sign-in, leaderboards, achievements and snapshots of one local player, kept in files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIns;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		const string PlayerName = "Player";
		const string ScoresFile = "gpg_scores.txt";
		const string AchievementsFile = "gpg_achievements.txt";

		/// <summary>The service screens shown in this scene ("leaderboards", "leaderboard:ID", "achievements").</summary>
		public static List<string> shown => ServiceRunner.state<List<string>>("gpg.shown");

		public static void authenticate() => signIn();

		public static void attemptSilentAuthentication() => signIn();

		/// <summary>Test only: the player cancels the next sign-in.</summary>
		public static void CancelNextSignInForTest() => ServiceRunner.state<List<string>>("gpg.cancel").Add("Canceled");

		/// <summary>
		/// Sign-in never asks the player. Unless a test queued a cancel, it later succeeds as the
		/// fixed local player and then reports both metadata keys as reloaded; the plug-in signs in
		/// with the player's Google account.
		/// </summary>
		static void signIn()
		{
			List<string> cancel = ServiceRunner.state<List<string>>("gpg.cancel");
			if (cancel.Count > 0)
			{
				cancel.Clear();
				ServiceRunner.later(() => GPGManager.signInFailed("Canceled"));
				return;
			}
			ServiceRunner.later(() =>
			{
				GPGManager.signedIn(PlayerName);
				ServiceRunner.later(() =>
				{
					GPGManager.dataReloaded("GPGModelAllLeaderboardMetadataKey");
					GPGManager.dataReloaded("GPGModelAllAchievementMetadataKey");
				});
			});
		}

		/// <summary>The achievement progress the game reported in this scene ("increment ID STEPS", "unlock ID").</summary>
		public static List<string> reported => ServiceRunner.state<List<string>>("gpg.reported");

		public static GPGPlayerInfo getLocalPlayerInfo() => new GPGPlayerInfo { name = PlayerName };

		public static void showLeaderboards() => show("leaderboards");

		public static void showLeaderboard(string leaderboardId) => show("leaderboard:" + leaderboardId);

		public static void showAchievements() => show("achievements");

		static void show(string screen)
		{
			shown.Add(screen);
			Debug.Log("Play Games shows " + screen);
		}

		/// <summary>Keeps the player's best score; the file's lines are "leaderboard|player|score".</summary>
		public static void submitScore(string leaderboardId, long score, string tag)
		{
			List<GPGScore> scores = readScores();
			GPGScore own = scores.Find(s => s.leaderboardId == leaderboardId && s.displayName == PlayerName);
			if (own == null)
				scores.Add(new GPGScore { leaderboardId = leaderboardId, displayName = PlayerName, value = score });
			else if (score > own.value)
				own.value = score;
			write(ScoresFile, scores.Select(s => s.leaderboardId + "|" + s.displayName + "|" + s.value));
		}

		/// <summary>
		/// The time scope, social and window arguments are ignored: every stored score for the
		/// board is returned.
		/// </summary>
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			List<GPGScore> scores = readScores().FindAll(s => s.leaderboardId == leaderboardId);
			ServiceRunner.later(() => GPGManager.scoresLoaded(scores));
		}

		static List<GPGScore> readScores()
		{
			return read(ScoresFile).Select(l => l.Split('|')).Where(f => f.Length == 3)
				.Select(f => new GPGScore { leaderboardId = f[0], displayName = f[1], value = long.Parse(f[2]) }).ToList();
		}

		/// <summary>The achievements are configured by Prime31/achievements.txt beside this assembly ("id Standard|Incremental steps").</summary>
		public static List<GPGAchievementMetadata> getAllAchievementMetadata()
		{
			Dictionary<string, int> progress = readProgress();
			List<GPGAchievementMetadata> list = new List<GPGAchievementMetadata>();
			// Here the metadata is read from a local file on each call, not from what the service
			// loaded at sign-in.
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Prime31", "achievements.txt")))
			{
				string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 3)
					continue;
				GPGAchievementMetadata a = new GPGAchievementMetadata { achievementId = f[0], achievementDescription = f[0] };
				a.type = (GPGAchievementType)Enum.Parse(typeof(GPGAchievementType), f[1]);
				a.numberOfSteps = int.Parse(f[2]);
				progress.TryGetValue(a.achievementId, out a.completedSteps);
				a.state = a.completedSteps >= a.numberOfSteps ? GPGAchievementState.Unlocked : GPGAchievementState.Revealed;
				list.Add(a);
			}
			return list;
		}

		public static void incrementAchievement(string achievementId, int numSteps)
		{
			reported.Add("increment " + achievementId + " " + numSteps);
			setProgress(achievementId, numSteps);
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			reported.Add("unlock " + achievementId);
			setProgress(achievementId, int.MaxValue);
		}

		static void setProgress(string achievementId, int addedSteps)
		{
			GPGAchievementMetadata a = getAllAchievementMetadata().Find(m => m.achievementId == achievementId);
			if (a == null)
				return;
			Dictionary<string, int> progress = readProgress();
			progress[achievementId] = (int)Math.Min(a.numberOfSteps, (long)a.completedSteps + addedSteps);
			write(AchievementsFile, progress.Select(p => p.Key + " " + p.Value));
		}

		static Dictionary<string, int> readProgress()
		{
			return read(AchievementsFile).Select(l => l.Split(' ')).Where(f => f.Length == 2).ToDictionary(f => f[0], f => int.Parse(f[1]));
		}

		/// <summary>
		/// createIfMissing, description and conflictPolicy are ignored, and the bytes are written
		/// to a local file.
		/// </summary>
		public static void saveSnapshot(string name, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllBytes(snapshotPath(name), data);
			ServiceRunner.later(GPGManager.snapshotSaved);
		}

		/// <summary>A snapshot never saved loads as a new, empty one.</summary>
		public static void loadSnapshot(string name)
		{
			byte[] data = File.Exists(snapshotPath(name)) ? File.ReadAllBytes(snapshotPath(name)) : new byte[0];
			ServiceRunner.later(() => GPGManager.snapshotLoaded(new GPGSnapshot { snapshotData = data }));
		}

		public static void deleteSnapshot(string name) => File.Delete(snapshotPath(name));

		static string snapshotPath(string name) => Path.Combine(Application.persistentDataPath, "gpg_snapshot_" + name + ".bin");

		static IEnumerable<string> read(string file)
		{
			string path = Path.Combine(Application.persistentDataPath, file);
			return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
		}

		static void write(string file, IEnumerable<string> lines)
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, file), lines);
		}
	}
}
