namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// Told by ELVOVEXVersionManager when the installed version equals the running version.
	/// </summary>
	public interface SMPIVersionManagerEventAware
	{
		void DidInstallVerified();
	}
}
