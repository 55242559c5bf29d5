/// <summary>
/// Holds the strategy that decides when reminders are scheduled.
/// </summary>
public class ELVOVEXNotificationManager
{
	public SMPISchedulingStrategy getSchedulingStrategy { get; private set; }

	public void InitializeWithStrategy (SMPISchedulingStrategy schedulingStrategy)
	{
		getSchedulingStrategy = schedulingStrategy;
	}
}
