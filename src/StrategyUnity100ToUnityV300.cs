/*
 * Migration strategy from installed version 100 to 300. It derives from the 100-to-200 strategy
 * but overrides each of its methods, and its steps only write log lines.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

public class StrategyUnity100ToUnityV300 : StrategyUnity100ToUnityV200
{
	#region implemented abstract members of ELVOVEXMigrationStrategyTemplate

	public override void PrepareMigration ()
	{


	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V200 To Unity V210");
	}

	public override void PerformMigration ()
	{
		Debug.Log ("perform migration");


	}

	public override int targetVersion ()
	{
		return 300;
	}

	public override int installedVersion ()
	{
		return 100;
	}

	#endregion
}
