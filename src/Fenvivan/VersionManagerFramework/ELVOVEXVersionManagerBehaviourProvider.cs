namespace Fenvivan.VersionManagerFramework
{
	/// <summary>
	/// This class is not yet used.  When there's an ask that you need another custom version going in a seperate system.
	/// </summary>
	public class ELVOVEXVersionManagerBehaviourProvider
	{
		/// <summary>
		/// Holds no state or behaviour.
		/// </summary>
		public ELVOVEXVersionManagerBehaviourProvider ()
		{
		}
	}
}
