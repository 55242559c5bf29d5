// Stand-in for the native dialog plugin's DialogManager (yes/no dialogs): logs the text and answers with StandInAnswer.
using System;
using UnityEngine;

public class DialogManager
{
	private static DialogManager _instance;
	private string _decideLabel = "OK";
	private string _cancelLabel = "Cancel";

	/// <summary>Stand-in only: the button the absent user presses (true = decide). Set by the host or a test.</summary>
	public static bool StandInAnswer;

	public static DialogManager Instance
	{
		get { return _instance ?? (_instance = new DialogManager()); }
	}

	public void SetLabel(string decide, string cancel, string close)
	{
		_decideLabel = decide;
		_cancelLabel = cancel;
	}

	public void ShowSelectDialog(string msg, Action<bool> del)
	{
		bool answer = StandInAnswer;
		Debug.Log("[DialogManager] " + msg + " [" + _decideLabel + "/" + _cancelLabel + "] -> " + (answer ? _decideLabel : _cancelLabel));
		PlayerLoop.Later(() => del(answer));
	}
}
