/*
 * Migration strategy from installed version 200 straight to 400, registered by the version update
 * manager; it overrides every method of its 200-to-210 base and only logs.
 */
using UnityEngine;

public class StrategyUnity200ToUnityV400 : StrategyUnity200ToUnityV210
{
	#region implemented abstract members of ELVOVEXMigrationStrategyTemplate

	public override void PrepareMigration ()
	{


	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V200 To Unity V400");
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
		return 200;
	}

	#endregion
}
