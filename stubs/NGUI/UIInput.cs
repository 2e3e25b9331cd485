// Stand-in for NGUI's UIInput (NGUI is not served here): a text field. Its value shows on its label (the UILabel on
// the same object, else the first one below it); setting a new value runs onChange. OnSubmit (UICamera.Notify(go,
// "OnSubmit", null), what pressing Enter in the field does) runs onSubmit. Typing is done by setting value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    string mValue;

    public string value
    {
        get
        {
            if (mValue == null)
            {
                UILabel label = Label();
                return label != null ? label.text : "";
            }
            return mValue;
        }
        set
        {
            string v = value ?? "";
            if (mValue == v) return;
            mValue = v;
            UILabel label = Label();
            if (label != null) label.text = v;
            EventDelegate.Execute(onChange);
        }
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
