/// <summary>
/// Android back end of the local notifications: hands them to the device's notification service.
/// </summary>
public class BKAndroidNotificationManager : BKNotificationInterface
{
	/// <summary>
	/// Drops the reminders of an earlier start, so the new ones count from now.
	/// </summary>
	public void init()
	{
		LocalNotificationService.CancelAll();
	}

	public void scheduleNotification(int id, string title, string text, int secondsFromNow)
	{
		LocalNotificationService.Schedule(id, title, text, secondsFromNow);
	}
}
