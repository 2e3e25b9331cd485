/// <summary>
/// Analytics event names; the member name is the event id handed to SDKManager.LogEvent.
/// </summary>
public enum UmengEvent
{
    battleGuide_Enter,
    battleGuide_Complete,
    battleGuide_Cancel,
}
