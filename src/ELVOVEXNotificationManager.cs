/// <summary>
/// Holds the strategy that decides when reminders are scheduled.
/// </summary>
public class ELVOVEXNotificationManager
{
	SMPISchedulingStrategy _schedulingStrategy;

	public SMPISchedulingStrategy getSchedulingStrategy {
		get { return _schedulingStrategy; }
	}

	public void InitializeWithStrategy (SMPISchedulingStrategy schedulingStrategy)
	{
		_schedulingStrategy = schedulingStrategy;
	}
}
