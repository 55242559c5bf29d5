/*
 * Runs a version-manager step on a separate thread. InitializeThread creates the thread and stores
 * the path. RunVersionManager raises OnStartProcess on the caller's thread and then starts the
 * worker. The worker raises OnCompletedProcess(true) when it ends.
 */
using System;
using System.Threading;
using UnityEngine;

public class ELVOVEXVersionManagerThread
{
	private Thread vmThread;
	private String _filePathWithName;

	/// <summary>
	/// Called when start process.
	/// </summary>
	public static Action OnStartProcess = delegate  {};
	/// <summary>
	/// Called when completed process.
	/// </summary>
	public static Action<bool> OnCompletedProcess = delegate  {};
	
	public ELVOVEXVersionManagerThread()
	{}
	/// <summary>
	/// This must be called before RunVersionManager, which starts the thread created here.
	/// </summary>
	public void InitializeThread(String _path)
	{
		this.vmThread = new Thread (new ThreadStart (this.BackgroundRunningThread));
		this._filePathWithName = _path;
	}


	/// <summary>
	/// This runs on the worker thread, so OnCompletedProcess subscribers are invoked off Unity's
	/// main thread.
	/// </summary>
	void BackgroundRunningThread()
	{
			this.VersionManagerMigrationStrategyAddTest (this._filePathWithName);
			OnCompletedProcess (true);
	}

	public void RunVersionManager()
	{
		OnStartProcess ();
		this.vmThread.Start ();
	}

	public void VersionManagerMigrationStrategyAddTest(String _path)
	{
	}

}
