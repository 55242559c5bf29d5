using Prime31;

/// <summary>
/// Sends the game's named events to analytics.
/// </summary>
public class ELVOVEXFlurryService
{
    public void LogEvent(string eventName)
    {
        FlurryAnalytics.logEvent(eventName);
    }
}
