// Stand-in for NGUI's UISprite (NGUI is not served here): a widget showing a sprite of an atlas, by name; keeps the
// sprite name and the fill amount (filled sprites).
using UnityEngine;

public class UISprite : UIWidget
{
    string mSpriteName;
    float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}
