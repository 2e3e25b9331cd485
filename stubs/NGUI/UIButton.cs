// Stand-in for NGUI's UIButton (NGUI is not served here): a clickable control. When its object gets OnClick (see
// UICamera.Notify) and it is enabled, it runs its onClick list. Disabling it turns its collider off (or, without a
// collider, the button itself). normalSprite is the sprite its UISprite shows while it is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    // The button whose onClick list is running.
    static UIButton s_Current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    string mNormalSprite;
    bool mSpriteRead;

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = NGUITools.Find<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = NGUITools.Find<Collider>(gameObject);
            if (col != null) col.enabled = value;
            else enabled = value;
            ShowState();
        }
    }

    public string normalSprite
    {
        get
        {
            ReadSprite();
            return mNormalSprite;
        }
        set
        {
            ReadSprite();
            mNormalSprite = value;
            ShowState();
        }
    }

    // The sprite shown at start is the normal one.
    void ReadSprite()
    {
        if (mSpriteRead) return;
        mSpriteRead = true;
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        if (sprite != null) mNormalSprite = sprite.spriteName;
    }

    void Awake() { ReadSprite(); }

    void ShowState()
    {
        UISprite sprite = NGUITools.Find<UISprite>(gameObject);
        if (sprite != null && isEnabled && !string.IsNullOrEmpty(mNormalSprite)) sprite.spriteName = mNormalSprite;
    }

    void OnClick()
    {
        if (s_Current != null || !isEnabled) return;
        s_Current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            s_Current = null;
        }
    }
}
