// Stand-in for NGUI's UIInput (NGUI is not served here): a text field. Its label (the UILabel on the same object, else
// the first one below it) shows the value, or the label's first text (the hint) while the value is empty; setting a
// new value runs onChange. OnSubmit (UICamera.Notify(go, "OnSubmit", null), what pressing Enter in the field does)
// runs onSubmit. Typing is done by setting value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText;

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (mValue == v) return;
            UILabel label = Label();
            if (label != null && mDefaultText == null) mDefaultText = label.text;
            mValue = v;
            if (label != null) label.text = v.Length > 0 ? v : mDefaultText;
            EventDelegate.Execute(onChange);
        }
    }

    void Awake()
    {
        UILabel label = Label();
        if (label != null && mDefaultText == null) mDefaultText = label.text;
    }

    UILabel Label()
    {
        UILabel label = NGUITools.Find<UILabel>(gameObject);
        if (label != null) return label;
        UILabel[] below = GetComponentsInChildren<UILabel>(true);
        return below.Length > 0 ? below[0] : null;
    }

    void OnSubmit()
    {
        if (!enabled) return;
        EventDelegate.Execute(onSubmit);
    }
}
