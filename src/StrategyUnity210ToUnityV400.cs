/*
 * Migration strategy from installed version 210 straight to 400, registered by the version update
 * manager; it replaces every method of its 210-to-300 base and only logs.
 */
using UnityEngine;

public class StrategyUnity210ToUnityV400 : StrategyUnity210ToUnityV300
{
	#region implemented abstract members of ELVOVEXMigrationStrategyTemplate

	public override void PrepareMigration ()
	{


	}

	public override void OnMigrationCompleted ()
	{
		Debug.Log ("Strategy Strategy Unity V210 To Unity V400");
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
		return 210;
	}

	#endregion
}
