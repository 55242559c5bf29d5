// Stand-in helper for the SDK stand-ins: runs their callbacks on a later frame, as native SDKs answer asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class StandInLater
{
	private static readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();
	private static int _ticks;
	private static float _lastTime;
	private static bool _hooked;

	/// <summary>Queues the action for the frame after the current one.</summary>
	public static void Run(Action action)
	{
		if (!_hooked)
		{
			_hooked = true;
			PlayerLoop.Tick += OnTick;
		}
		_pending.Add(new KeyValuePair<int, Action>(_ticks + 2, action));
	}

	private static void OnTick()
	{
		// The clock going back means PlayerLoop.ResetWorld: answers owed to the old world are dropped.
		if (Time.time < _lastTime) _pending.Clear();
		_lastTime = Time.time;
		_ticks++;
		List<KeyValuePair<int, Action>> due = _pending.FindAll(p => p.Key <= _ticks);
		_pending.RemoveAll(p => p.Key <= _ticks);
		foreach (KeyValuePair<int, Action> p in due) p.Value();
	}
}
