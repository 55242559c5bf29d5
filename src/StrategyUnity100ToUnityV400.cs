/*
 * Migration strategy from installed version 100 straight to 400, registered by the version update
 * manager; it overrides every method of its 100-to-200 base and only writes log lines.
 */
using UnityEngine;

public class StrategyUnity100ToUnityV400 : StrategyUnity100ToUnityV200
{
	#region implemented abstract members of ELVOVEXMigrationStrategyTemplate

	public override void PrepareMigration ()
	{

	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V100 To Unity V400");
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
		return 100;
	}

	#endregion
}
