/*
 * Forwards each SMPINotifcationAwareStrategy call to the matching LocalNotifications call and
 * returns its ids unchanged. The class keeps no state of its own, so every answer comes straight
 * from LocalNotifications.
 */
using System;

/// <summary>
/// The device's local notifications (LocalNotifications) behind SMPINotifcationAwareStrategy.
/// </summary>
public class ELVOVEXLocalNotificationStrategy : SMPINotifcationAwareStrategy
{
	public int[] FindScheduleNotification ()
	{
		return LocalNotifications.GetScheduledIds ();
	}

	public void CancelAllNotification ()
	{
		LocalNotifications.CancelAll ();
	}

	public int ScheduleNotificationAtTime (DateTime time, string title, string message)
	{
		return LocalNotifications.Schedule (time, title, message);
	}

	public void CancelNotification (int notificationID)
	{
		LocalNotifications.Cancel (notificationID);
	}
}
