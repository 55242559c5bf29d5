/*
 * Sets up a version manager with four migration strategies, which take an installed version of
 * 300, 210, 200 or 100 straight to 400. InitAndExecute asks the manager to migrate when needed.
 * The two getters forward the manager's running and installed version numbers.
 */
using UnityEngine;
using Fenvivan.MatchFruit;
using System;
using Fenvivan.VersionManagerFramework;

public class FrantGardenVersionUpdateManager
{
	private ELVOVEXVersionManager vm;
	private string _filePathWithName;

	public FrantGardenVersionUpdateManager ()
	{
		vm = new ELVOVEXVersionManager ();
		vm.Initialize ();

		ELVOVEXMigrationStrategyTemplate unity3StableStrategy = new StrategyUnity300ToUnityV400 ();
		vm.AddMigrationStrategy (unity3StableStrategy);

		ELVOVEXMigrationStrategyTemplate unity21StableStrategy = new StrategyUnity210ToUnityV400 ();
		vm.AddMigrationStrategy (unity21StableStrategy);

		ELVOVEXMigrationStrategyTemplate unity2StableStrategy = new StrategyUnity200ToUnityV400 ();
		vm.AddMigrationStrategy (unity2StableStrategy);

		ELVOVEXMigrationStrategyTemplate LinggardStableStrategy = new StrategyUnity100ToUnityV400 ();
		vm.AddMigrationStrategy (LinggardStableStrategy);
	}

	/// <summary>
	/// Both static callbacks start as no-op lambdas, so invoking them without a subscriber does not
	/// throw; the bool argument is ignored.
	/// </summary>
	public static Action<bool> OnCompletedUpdateVersion = (a) => {
		return;
	};

	/// <summary>
	/// Action Call When Migration completed and Show Incentive.
	/// </summary>
	public static Action<bool> OnCompletedMigrationWithIncentive = (a) => {
		return;
	};

	public void InitAndExecute ()
	{
		vm.PerformMigrationIfNecessary ();
	}


	public int GetRunningVersion ()
	{
		return vm.GetRunningVersion ();
	}

	public int GetInstalledVersion ()
	{
		return vm.GetInstalledVersion ();
	}
}
