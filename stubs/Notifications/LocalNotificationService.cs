// Stand-in for the device's local notification service: keeps what is scheduled in the current scene.
using System.Collections.Generic;
using StandIns;

public class ScheduledNotification
{
	public int id;
	public string title;
	public string text;
	public int secondsFromNow;
}

public static class LocalNotificationService
{
	public static IList<ScheduledNotification> scheduled => ServiceRunner.state<List<ScheduledNotification>>("notifications");

	/// <summary>A notification with the same id replaces the earlier one.</summary>
	public static void Schedule(int id, string title, string text, int secondsFromNow)
	{
		List<ScheduledNotification> list = ServiceRunner.state<List<ScheduledNotification>>("notifications");
		list.RemoveAll(n => n.id == id);
		list.Add(new ScheduledNotification { id = id, title = title, text = text, secondsFromNow = secondsFromNow });
	}

	public static void CancelAll() => scheduled.Clear();
}
