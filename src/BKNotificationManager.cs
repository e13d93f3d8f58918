/*
 * Picks the Android notification backend and queues three localized reminders in shuffled order,
 * one, two and four days out; scheduleNotification forwards to that backend, so initManager must
 * run first.
 */
using UnityEngine;

public class BKNotificationManager : MonoBehaviour {

	private static BKNotificationInterface activeInterface;

	public static void initManager() {
		

		activeInterface = new BKAndroidNotificationManager();
		activeInterface.init();

		var pushNotes = new string[] {
			"push_note_1",
			"push_note_2",
			"push_note_3"
		};
		// Shuffling changes which message goes with which delay on each run.
		BKUtils.shuffleArray(pushNotes);

		scheduleNotification(1, "Banana Kong", Localization.Get(pushNotes[0]), 86400);
		scheduleNotification(2, "Banana Kong", Localization.Get(pushNotes[1]), 172800);
		scheduleNotification(3, "Banana Kong", Localization.Get(pushNotes[2]), 345600);
	}

	public static void scheduleNotification(int id, string title, string text, int secondsFromNow) {
		activeInterface.scheduleNotification(id, title, text, secondsFromNow);
	}
}
