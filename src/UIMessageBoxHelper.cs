/// <summary>
/// How the updater shows messages without knowing the game's message boxes: MessageSetting points
/// these at UIMessageBox when the Launcher scene wakes.
/// </summary>
public static class UIMessageBoxHelper
{
    public delegate void ShowDelegate0(string msg);
    public delegate void ShowDelegate1(string msg, System.Action ok, System.Action cancel);
    public delegate void ShowDelegate2(string tip, string msg, System.Action ok, System.Action cancel);
    public delegate void ShowDelegate3(string msg, System.Action ok);

    /// <summary>
    /// A message with an OK button.
    /// </summary>
    public static ShowDelegate0 onShow0;

    /// <summary>
    /// A question with OK and Cancel.
    /// </summary>
    public static ShowDelegate1 onShow1;

    /// <summary>
    /// The update prompt: a title and a message, OK and Cancel.
    /// </summary>
    public static ShowDelegate2 onShow2;

    /// <summary>
    /// A message whose OK button runs ok.
    /// </summary>
    public static ShowDelegate3 onShow3;

    /// <summary>
    /// Closes the message shown.
    /// </summary>
    public static System.Action onCancel;
}
