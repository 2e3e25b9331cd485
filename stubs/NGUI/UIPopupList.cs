// Stand-in for NGUI's UIPopupList (NGUI is not served here): a drop-down list of strings. The chosen item is value;
// choosing (setting value to a new item) runs onChange. No list is shown here: a host chooses by setting value.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public int fontSize = 16;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            EventDelegate.Execute(onChange);
        }
    }

    public void Clear() { items.Clear(); }

    public void AddItem(string text) { items.Add(text); }
}
