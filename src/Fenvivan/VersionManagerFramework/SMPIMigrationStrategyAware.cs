namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// Marks a migration strategy; ELVOVEXMigrationStrategyTemplate is the one the framework runs.
	/// </summary>
	public interface SMPIMigrationStrategyAware
	{
	}
}
