// Stand-in for NGUI's TweenColor (NGUI is not served here): changes the colour of its object's widget from 'from'
// to 'to'.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = NGUITools.Find<UIWidget>(gameObject);
        if (w != null) w.color = Color.Lerp(from, to, factor);
    }
}
