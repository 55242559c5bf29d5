/*
 * Migration strategy from installed version 200 to 210, derived from the 100-to-200 strategy with
 * every method overridden; preparing is empty and the other steps only log.
 */
using UnityEngine;
using Fenvivan.MatchFruit;

public class StrategyUnity200ToUnityV210 : StrategyUnity100ToUnityV200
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
		return 210;
	}

	public override int installedVersion ()
	{
		return 200;
	}

	#endregion
}
