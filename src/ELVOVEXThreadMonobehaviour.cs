/*
 * Unity component that, at Start, builds the version file path under persistentDataPath and
 * launches the background version-manager thread. It logs that thread's static start and
 * completion events while it is enabled.
 */
using System;
using UnityEngine;

public class ELVOVEXThreadMonobehaviour : MonoBehaviour {

	String _filePathWithName;
	public ELVOVEXThreadMonobehaviour()
	{}
	/// <summary>
	/// The version file path matches ELVOVEXVersionManager.Initialize, so both read the same file.
	/// </summary>
	void Start () {
		this._filePathWithName = Application.persistentDataPath +  "/version.txt";
		ELVOVEXVersionManagerThread vmThread = new ELVOVEXVersionManagerThread ();
		vmThread.InitializeThread (this._filePathWithName);
		vmThread.RunVersionManager ();
		
	}

	/// <summary>
	/// Unity runs OnEnable before Start, so these handlers are attached before RunVersionManager
	/// raises OnStartProcess. OnDisable removes them so the static events stop pointing at this
	/// component.
	/// </summary>
	void OnEnable()
	{
		ELVOVEXVersionManagerThread.OnCompletedProcess += this.OnCompletedProcess;
		ELVOVEXVersionManagerThread.OnStartProcess += this.OnStartProcess;
	}
	void OnDisable()
	{
		ELVOVEXVersionManagerThread.OnCompletedProcess -= this.OnCompletedProcess;
		ELVOVEXVersionManagerThread.OnStartProcess -= this.OnStartProcess;
	}
	 void OnCompletedProcess (bool isSuccess)
	{
		Debug.Log ("Completed Successfully");
	}
	 void OnStartProcess()
	{
		Debug.Log ("Start Process");
	}	

	void Update () {

	}
}
