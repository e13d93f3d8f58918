/// <summary>
/// Platform back end of the local notifications BKNotificationManager schedules.
/// </summary>
public interface BKNotificationInterface
{
	void init();
	void scheduleNotification(int id, string title, string text, int secondsFromNow);
}
