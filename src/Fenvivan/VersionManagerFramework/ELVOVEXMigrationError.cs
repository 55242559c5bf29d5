namespace Fenvivan.VersionManagerFramework
{
/// <summary>
/// Basic object to store all the error during the migration process.
/// This is a basic structure.
/// </summary>

	public class ELVOVEXMigrationError
	{
		/// <summary>
		/// Carries no data, and every instance reports the same fixed message.
		/// </summary>
		public ELVOVEXMigrationError ()
		{
		}

		public string Message()
		{
			return " Migration Error! ";
		}

	}

}
