using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// ELVOVEXMigrationStrategyProvider manages the lists of strategy declared in the framework and searches for the
	/// appropriate strategy base on the running version of the current application and the installed minor version.
	/// </summary>
	/// <remarks>
	/// Initialize this provider with the list of strategy using  <see cref="AddMigrationStrategy(ELVOVEXMigrationStrategyTemplate strategy)"/>
	/// </remarks>
	///
	public class ELVOVEXMigrationStrategyProvider
	{
		private List<ELVOVEXMigrationStrategyTemplate> _listMigrationStrategy;

		/// <summary>
		/// Normal Constructor.  Takes no arguments
		/// </summary>
		public ELVOVEXMigrationStrategyProvider()
		{
			this._listMigrationStrategy = new List<ELVOVEXMigrationStrategyTemplate> ();
		}

		/// <summary>
		/// Gets the migration strategy with matched version.  
		/// </summary>
		/// <remarks>
		/// This method is to search for the appropriate strategy based on the key mapping. If none is found return
		/// null.
		/// </remarks>
		/// <returns>The migration strategy with version</returns>
		/// <param name="installedVersion">Installed version.</param>
		/// <param name="runningVersion">Running version.</param>
		public ELVOVEXMigrationStrategyTemplate GetMigrationStrategyWithVersion(int installedVersion, int runningVersion)
		{
			ELVOVEXMigrationStrategyTemplate strategy = null;

			// Count is read before the null check, so a null list throws instead of reaching the
			// guard. The constructor always creates the list.
			if(this._listMigrationStrategy.Count == 0 || this._listMigrationStrategy == null)
			{
				Debug.Log ("No list of strategy available!!!");
				return null;
			}
			
			// The first strategy matching both versions wins, so when two share a pair, the order
			// they were added decides.
			for (int i = 0; i < this._listMigrationStrategy.Count; i++) {
				if (this._listMigrationStrategy [i].targetVersion () == runningVersion) {
					if (this._listMigrationStrategy [i].installedVersion () == installedVersion) {
						strategy = 
					this._listMigrationStrategy [i];
						break;
					}
				}
	
			}
			return strategy;
		}

		/// <summary>
		/// Gets the list of all  migration strategies.
		/// </summary>
		/// <returns>The list of all migration strategies.</returns>
		public List<ELVOVEXMigrationStrategyTemplate> GetAllMigrationStrategies()
		{
			return this._listMigrationStrategy;
		}

		/// <summary>
		/// Determines whether this instance should implement migration the specified installedVersion runningVersion.  
		/// </summary>
		/// <remarks>
		/// This is check if there's the matched strategy based on the installedVersion and runningVersion.
		/// Return false if there's no matched strategy.  Return true if there's the strategy has matched.
		/// </remarks>
		/// <returns><c>true</c> if this instance should implement migration the specified installedVersion runningVersion; otherwise, <c>false</c>.</returns>
		/// <param name="installedVersion">Installed version.</param>
		/// <param name="runningVersion">Running version.</param>
		public bool ShouldImplementMigration(int installedVersion, int runningVersion)
		{
			// Performs the full search again; the caller looks the strategy up a second time.
			if(GetMigrationStrategyWithVersion(installedVersion,runningVersion) != null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the migration strategy.
		/// </summary>
		/// <remarks>
		/// Use to add the declared concrete strategy created by the developer. If the strategy that's planned to be added
		/// is already existed in the list, ignore.
		/// </remarks>
		/// <param name="strategy">Strategy.</param>
		public void AddMigrationStrategy(ELVOVEXMigrationStrategyTemplate strategy)
		{
			// Duplicate check is by reference or Equals, not by version pair, so two instances
			// with the same versions can both be added.
			if(!this._listMigrationStrategy.Contains(strategy))
			{
				this._listMigrationStrategy.Add (strategy);
			}
		}

		/// <summary>
		/// Removes the migration strategy.
		/// </summary>
		/// <remarks>
		/// Use to remove the declared concrete strategy created by the developer, if the strategy
		/// found initialized in the list.
		/// </remarks>
		/// <param name="strategy">Strategy.</param>
		public void RemoveMigrationStrategy(ELVOVEXMigrationStrategyTemplate strategy)
		{
			if(this._listMigrationStrategy.Contains(strategy))
			{
				this._listMigrationStrategy.Remove (strategy);
			}
		}
	}
}
