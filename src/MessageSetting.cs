/*
 * When this component awakes, it assigns the static hooks of UIMessageBoxHelper and
 * UILoadingHelper to forwarders into UIMessageBox and UILoadingStupid, so code that only knows the
 * helpers can show dialogs and loading progress. Each forwarder is thin; they differ in which
 * texts are localized and which button style is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageSetting : MonoBehaviour
{
    static UIMessageBoxHelper.ShowDelegate0 cb0 = null;
    static UIMessageBoxHelper.ShowDelegate1 cb1 = null;
    static UIMessageBoxHelper.ShowDelegate2 cb2 = null;
    static UIMessageBoxHelper.ShowDelegate3 cb3 = null;

    static UILoadingHelper.SetProgressDelegate cbSetProgress = null;
    static UILoadingHelper.StartDelegate cbStart = null;


    void Awake()
    {
        UIMessageBoxHelper.onCancel = UIMessageBox.Cancel;
        // Plain-message hook: shows the text unchanged with a single OK button.
        UIMessageBoxHelper.onShow0 = (string msg) =>
        {
            UIMessageBox.Show(msg, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        };
        UIMessageBoxHelper.onShow1 = (string msg, System.Action ok, System.Action cancel) =>
        {
            UIMessageBox.Show(msg, ok, cancel);
        };
        // Unlike onShow0 and onShow1, this hook and onShow3 pass text through Common.Localized;
        // here only tip is localized, while msg is shown as given, with OK and Cancel buttons.
        UIMessageBoxHelper.onShow2 = (string tip,string msg, System.Action ok, System.Action cancel) =>
        {
            UIMessageBox.ShowUpdate(Common.Localized(tip), msg, ok, cancel, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
        };
        UIMessageBoxHelper.onShow3 = (string msg, System.Action ok) =>
        {
            UIMessageBox.Show(Common.Localized(msg), ok, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        };

        UILoadingHelper.onSetProgress = (float p) =>
        {
            UILoadingStupid.instacne.SetProgress(p);
        };

        // StartLoading hands a float to its callback; the wrapper ignores it and runs action only
        // when one was supplied, so callers may pass null.
        UILoadingHelper.onStart = (float complete, System.Action action) =>
        {
            UILoadingStupid.instacne.StartLoading(complete, (float value) =>
                {
                    if (action != null)
                        action();
                });
        };
    }

	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
