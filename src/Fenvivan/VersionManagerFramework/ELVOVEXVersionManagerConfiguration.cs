namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// A struct representation of a versioning file. You only need to worry about the current version. This is to cover
	/// the game's best version so far.
	/// 
	/// REMINDER NOTE.  Version must be an integer and must be formatted similarly to 3.0.0 is 300.  If your version 
	/// is 1.0.1 it should be 101. If it is 210, it will be version 2.1.0 and not 2.10.0. Make sure that you separate 
	/// every 100 versions seperate. X.Y.Z is a recommendations
	/// </summary>
	public class ELVOVEXVersionManagerConfiguration
	{
		/// <summary>
		/// Encoded as major*100 + minor*10 + patch, so 400 is 4.0.0 and each part must stay from 0
		/// to 9.
		/// </summary>
		public int CURRENT_VERSION = 400;
	}
}
