// Stand-in for NGUI's TweenPosition (NGUI is not served here): moves its object's local position from 'from' to 'to'.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    // A tween added without values starts and ends where the object is.
    void Awake()
    {
        if (from == Vector3.zero && to == Vector3.zero)
        {
            from = transform.localPosition;
            to = from;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}
