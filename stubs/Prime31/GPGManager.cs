// Stand-in for the Prime31 Play Game Services plug-in: the events through which the service answers.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		/// <summary>
		/// Nothing in this stub raises this event or the failure events for data reload and
		/// snapshots, so they never fire; the plug-in raises them when the service answers.
		/// </summary>
		public static event Action userSignedOutEvent;
		public static event Action<string> reloadDataForKeySucceededEvent;
		public static event Action<string> reloadDataForKeyFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;

		internal static void signedIn(string playerId) => authenticationSucceededEvent?.Invoke(playerId);

		internal static void signInFailed(string reason) => authenticationFailedEvent?.Invoke(reason);

		internal static void dataReloaded(string key) => reloadDataForKeySucceededEvent?.Invoke(key);

		internal static void scoresLoaded(List<GPGScore> scores) => loadScoresSucceededEvent?.Invoke(scores);

		internal static void snapshotSaved() => saveSnapshotSucceededEvent?.Invoke();

		internal static void snapshotLoaded(GPGSnapshot snapshot) => loadSnapshotSucceededEvent?.Invoke(snapshot);
	}
}
