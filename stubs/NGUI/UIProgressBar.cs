// Stand-in for NGUI's UIProgressBar (NGUI is not served here): a bar whose value (0..1) shows as the drawn part of its
// foreground widget (left to right), or as the fill amount of a sprite foreground. A new value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (mValue == v) return;
            mValue = v;
            ShowValue();
            EventDelegate.Execute(onChange);
        }
    }

    // The bar's alpha is its foreground's.
    public float alpha
    {
        get { return foregroundWidget != null ? foregroundWidget.alpha : 1f; }
        set
        {
            if (foregroundWidget != null) foregroundWidget.alpha = value;
        }
    }

    protected void ShowValue()
    {
        if (foregroundWidget != null) foregroundWidget.drawRegion = new Vector4(0f, 0f, mValue, 1f);
        UISprite sprite = foregroundWidget as UISprite;
        if (sprite != null) sprite.fillAmount = mValue;
    }

    protected virtual void Start() { ShowValue(); }
}
