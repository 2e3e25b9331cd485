// Stand-in for NGUI's UIToggle (NGUI is not served here): an on/off control. A click (OnClick, see UICamera.Notify)
// flips it; in a group (group != 0) only one is on, and clicking the one that is on keeps it on. Each change runs its
// onChange list. startsActive is the state it takes at Start.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> s_List = new List<UIToggle>();

    // Toggles of the same non-zero group are exclusive.
    public int group = 0;
    public bool startsActive = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { Set(value); }
    }

    void OnEnable() { if (!s_List.Contains(this)) s_List.Add(this); }

    void OnDisable() { s_List.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        // Applied as a change, so its onChange list and its group see the starting state.
        mIsActive = !startsActive;
        Set(startsActive);
    }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && value) return;
        Set(!value);
    }

    public void Set(bool state)
    {
        if (!mStarted)
        {
            // Before Start the state is only remembered.
            startsActive = state;
            mIsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in s_List.ToArray())
                if (other != this && other != null && other.group == group && other.mStarted) other.Set(false);
        }
        mIsActive = state;
        EventDelegate.Execute(onChange);
    }
}
