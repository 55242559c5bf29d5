using System;

/// <summary>
/// Schedules one reminder a day for the next three days, each with a text picked from that day's
/// reminders in ELVOVEXGameLanguage; Pause cancels them.
/// </summary>
public class ELVOVEX3ConsecutiveDayStrategy : SMPISchedulingStrategy
{
	SMPINotifcationAwareStrategy _notificationStrategy = new ELVOVEXLocalNotificationStrategy ();

	public void StartOrResume ()
	{
		ELVOVEXGameLanguage language = ELVOVEXGameData.Instance.gameLanguage;
		string[][] reminders = {
			new string[] { language.noti_1_body_1, language.noti_1_body_2, language.noti_1_body_3, language.noti_1_body_4 },
			new string[] { language.noti_2_body_1, language.noti_2_body_2, language.noti_2_body_3 },
			new string[] { language.noti_3_body_1, language.noti_3_body_2, language.noti_3_body_3 }
		};

		DateTime now = DateTime.Now;
		for (int day = 0; day < reminders.Length; day++) {
			string[] texts = reminders [day];
			_notificationStrategy.ScheduleNotificationAtTime (now.AddDays (day + 1), language.game_title, texts [UnityEngine.Random.Range (0, texts.Length)]);
		}
	}

	public void Pause ()
	{
		_notificationStrategy.CancelAllNotification ();
	}
}
