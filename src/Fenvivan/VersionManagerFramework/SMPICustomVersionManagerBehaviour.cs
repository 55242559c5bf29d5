namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// Finds the installed version some other way when there is no version file.
	/// </summary>
	public interface SMPICustomVersionManagerBehaviour
	{
		/// <summary>
		/// The installed version, or -1 when this behaviour finds none.
		/// </summary>
		int GetInstalledVersion();
	}
}
