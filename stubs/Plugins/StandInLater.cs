// Stand-in helper for the SDK stand-ins: runs their callbacks on a later frame, as native SDKs answer asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class StandInLater
{
	private static readonly List<KeyValuePair<int, Action>> _pending = new List<KeyValuePair<int, Action>>();
	private static int _ticks;
	private static int _world;

	static StandInLater() { PlayerLoop.Tick += OnTick; }

	/// <summary>Queues the action for the frame after the current one.</summary>
	public static void Run(Action action)
	{
		ForgetOldWorld();
		_pending.Add(new KeyValuePair<int, Action>(_ticks + 2, action));
	}

	private static void OnTick()
	{
		ForgetOldWorld();
		_ticks++;
		List<KeyValuePair<int, Action>> due = _pending.FindAll(p => p.Key <= _ticks);
		_pending.RemoveAll(p => p.Key <= _ticks);
		foreach (KeyValuePair<int, Action> p in due) p.Value();
	}

	/// <summary>After PlayerLoop.ResetWorld, answers owed to the old world are dropped (those queued in the new one stay).</summary>
	private static void ForgetOldWorld()
	{
		if (_world == PlayerLoop._worlds) return;
		_world = PlayerLoop._worlds;
		_pending.Clear();
	}
}
