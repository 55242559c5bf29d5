/*
 * Migration strategy from installed version 100 to target 200; preparing does nothing, and
 * performing and completing only write log lines.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

public class StrategyUnity100ToUnityV200 : Fenvivan.VersionManagerFramework.ELVOVEXMigrationStrategyTemplate
{
	public override void PrepareMigration ()
	{


	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V100 To Unity V200");
	}

	public override void PerformMigration ()
	{
		Debug.Log ("perform migration");


	}

	public override int targetVersion ()
	{
		return 200;
	}

	public override int installedVersion ()
	{
		return 100;
	}
}
