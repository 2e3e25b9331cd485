/// <summary>
/// How the updater drives the loading bar without knowing it: MessageSetting points these at
/// UILoadingStupid when the Launcher scene wakes.
/// </summary>
public static class UILoadingHelper
{
    public delegate void SetProgressDelegate(float progress);
    public delegate void StartDelegate(float complete, System.Action onComplete);

    /// <summary>
    /// Moves the bar to a progress from 0 to 1.
    /// </summary>
    public static SetProgressDelegate onSetProgress;

    /// <summary>
    /// Shows the bar from 0; onComplete runs once it reaches complete.
    /// </summary>
    public static StartDelegate onStart;
}
