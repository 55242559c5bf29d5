using System;
using UnityEngine;
namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// Template method: subclasses fill in the steps, and ApplyMigrationTemplate fixes their order.
	/// </summary>
	public abstract class ELVOVEXMigrationStrategyTemplate : SMPIMigrationStrategyAware
	{
		/// <summary>
		/// Prepares the migration.  
		/// </summary>
		/// <remarks>
		/// This method is Call before Perform Migration. All the Preparation before 
		/// migration takes place. Called by ApplyMigrationTemplate
		/// </remarks>
		public abstract void PrepareMigration();

		/// <summary>
		/// Performs the migration.  
		/// </summary>
		/// <remarks>
		/// Abstract method to implement by the developer. When this method is call, 
		/// perform migration. 
		/// Throw a MigrationException to cancel the migration.
		/// Called by ApplyMigrationTemplate
		/// </remarks>
		public abstract void PerformMigration();

		/// <summary>
		/// Called when migration is completed.  
		/// </summary>
		/// <remarks>
		/// Called by ApplyMigrationTemplate, called when migration completed without an error. This event is notify after PrepareMigration() 
		/// and PerformMigration() complete.
		/// </remarks>
		public abstract void OnMigrationCompleted();

		protected ELVOVEXMigrationStrategyTemplate ()
		{
		}

		/// <summary>
		/// Applies the migration template.  
		/// </summary>
		/// <remarks>
		/// This is to control the flow of the migration. This method template the basic steps of 
		/// what to do in order the strategy to achieved. The steps follows: First Prepare the migration,
		/// then Perform the migration, and last notify migration is now complete. If an error rise while preparing or
		/// performing migration. The strategy can throw the migration exception, it would be catch. Call cancel migration
		/// and, when performing failed, notify that the migration is now failed.
		/// </remarks>
		public virtual void ApplyMigrationTemplate()
		{
			// A MigrationException from Prepare cancels and returns without calling
			// OnMigrationFailed. A NotImplementedException is logged and the migration continues
			// to Perform.
			try
			{
				this.PrepareMigration();
			}
			catch(MigrationException exception)
			{
				Debug.Log(exception.ToString());
				//BY DEFAULT THE CANCELMIGRATION IS CALL
				this.CancelMigration();
				return;
			}
			catch(System.NotImplementedException exception)
			{
				Debug.Log("Not Yet Implement "+exception );
			}





			// Only MigrationException is caught here; any other exception from Perform propagates
			// to the caller and skips OnMigrationCompleted.
			try
			{
				this.PerformMigration();
			}catch(MigrationException exception)
			{
				Debug.Log(exception.ToString());
				//BY DEFAULT THE CANCELMIGRATION IS CALL
				this.CancelMigration();
				this.OnMigrationFailed(new ELVOVEXMigrationError());
				return;

			}

			this.OnMigrationCompleted();
		}

		/// <summary>
		/// The defaults are 0 for both versions, so a subclass that does not override them matches
		/// only the pair 0 to 0.
		/// </summary>
		public virtual int targetVersion ()
		{
			return 0;
		}
		public virtual int installedVersion()
		{
			return 0;
		}
		public virtual int CancelMigration()
		{
			return 0;
		}
		public virtual void OnMigrationFailed(ELVOVEXMigrationError error)
		{


		}
		public virtual bool IsMigrationApplyToVersion(int versionNumber)
		{
			return false;
		}
		public virtual bool ShouldProvideIncentive()
		{
			return false;
		}
	}
}
