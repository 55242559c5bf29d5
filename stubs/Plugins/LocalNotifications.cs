// Stand-in for the device's local notifications (the Android notification plugin): keeps the scheduled list and logs, written for this project's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotifications
{
	/// <summary>One scheduled notification.</summary>
	public class Entry
	{
		public int id;
		public DateTime time;
		public string title;
		public string message;
	}

	private static readonly List<Entry> _scheduled = new List<Entry>();
	private static int _lastId;

	/// <summary>Stand-in only: the notifications scheduled and not cancelled, for a check to read.</summary>
	public static List<Entry> Scheduled
	{
		get { return new List<Entry>(_scheduled); }
	}

	public static int Schedule(DateTime time, string title, string message)
	{
		Entry entry = new Entry { id = ++_lastId, time = time, title = title, message = message };
		_scheduled.Add(entry);
		Debug.Log("[LocalNotifications] scheduled " + entry.id + " at " + time.ToString("u") + ": " + title + " - " + message);
		return entry.id;
	}

	public static void Cancel(int id)
	{
		if (_scheduled.RemoveAll(e => e.id == id) > 0)
			Debug.Log("[LocalNotifications] cancelled " + id);
	}

	public static void CancelAll()
	{
		_scheduled.Clear();
		Debug.Log("[LocalNotifications] cancelled all");
	}

	public static int[] GetScheduledIds()
	{
		return _scheduled.ConvertAll(e => e.id).ToArray();
	}
}
