/*
 * Migration strategy from installed version 300 straight to 400, derived directly from the
 * framework template and registered by the version update manager; its steps only write log lines.
 */
using UnityEngine;

public class StrategyUnity300ToUnityV400 : Fenvivan.VersionManagerFramework.ELVOVEXMigrationStrategyTemplate
{
	#region implemented abstract members of ELVOVEXMigrationStrategyTemplate

	public override void PrepareMigration ()
	{


	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V300 To Unity V400");
	}

	public override void PerformMigration ()
	{
		Debug.Log ("perform migration");
	}

	public override int targetVersion ()
	{
		return 400;
	}

	public override int installedVersion ()
	{
		return 300;
	}

	#endregion
}
