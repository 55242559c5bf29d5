/*
 * Migration strategy from installed version 210 to 300 that derives directly from the framework
 * template; preparing is empty, while performing and completing only write log lines.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

public class StrategyUnity210ToUnityV300 : Fenvivan.VersionManagerFramework.ELVOVEXMigrationStrategyTemplate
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
		return 210;
	}

	#endregion
}
