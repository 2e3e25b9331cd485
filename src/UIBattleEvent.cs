/*
 * Moves a battle notice through a timed state machine: fadein, then stay, then fadeout, then none.
 * SetState swaps in a fresh TweenPosition, sets the deadline for the next switch, and for the
 * fades rebuilds a TweenAlpha on every child. Update polls Time.time against that deadline and
 * moves on to the next state. The stay deadline is effectively endless, so End is what takes a
 * notice out of stay.
 */
using UnityEngine;

public class UIBattleEvent : MonoBehaviour
{
    public UISprite pilot;
    public UILabel label;
    public UILabel skillName;
    public UISprite skillIcon;
    public UISprite skillBG;
    public bool inactive = true;
    protected enum State
    {
        none,
        fadein,
        stay,
        fadeout,
    }
    protected Vector3 stayPos;
    protected Vector3 endPos;

    protected TweenPosition tp;
    public bool moving;
    protected State state = 0;
    protected float nextStateTime;
    private float stopMovingTime = float.MaxValue;

    void Start()
    {
    }

    /// <summary>
    /// Removes any TweenAlpha on this object and each descendant and adds a new one, because
    /// GetComponentsInChildren includes the object itself. b true fades from 1 to 0 and false from
    /// 0 to 1, over t seconds.
    /// </summary>
    void Transparent(bool b, float t)
    {
        Transform[] trans = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            TweenAlpha ta = trans[i].gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
                DestroyImmediate(ta);
            ta = trans[i].gameObject.AddComponent<TweenAlpha>();
            if (b)
            {
                ta.from = 1;
                ta.to = 0;
            }
            else
            {
                ta.from = 0;
                ta.to = 1;
            }
            ta.duration = t;
        }
    }

    /// <summary>
    /// Starts a fade-out from wherever the notice is now, sliding it 100 units left, whatever the
    /// current state.
    /// </summary>
    public void End()
    {
        if (transform != null)
        {
            SetState(State.fadeout, transform.localPosition, transform.localPosition + new Vector3(-100, 0, 0));
        }
    }

    void SetState(State s, Vector3 start, Vector3 end)
    {
        try
        {
            // Only one TweenPosition is kept, so the old one is destroyed before the new from and
            // to are set and the two tweens can't both drive the position.
            if (tp != null)
                DestroyImmediate(tp);
            tp = gameObject.AddComponent<TweenPosition>();
            tp.from = start;
            tp.to = end;
            state = s;
            switch (s)
            {
                case State.none:
                    inactive = true;
                    Show(false);
                    break;
                case State.fadein:
                    Show(true);
                    inactive = false;
                    nextStateTime = Time.time + 0.3f;
                    tp.duration = 0.3f;
                    Transparent(false, 0.3f);
                    break;
                case State.fadeout:
                    nextStateTime = Time.time + 0.3f;
                    tp.duration = 0.3f;
                    Transparent(true, 0.3f);
                    break;
                case State.stay:
                    // Time.time plus float.MaxValue stays huge, so Update never leaves stay on its
                    // own.
                    nextStateTime = Time.time + float.MaxValue;
                    tp.duration = 0.2f;
                    break;
            }
        }
        catch (System.Exception ex)
        {
            Util.LogError(ex.ToString());
        }
    }


    /// <summary>
    /// Each transition fires once the deadline set by SetState has passed: fadein moves to stay at
    /// stayPos, stay moves to fadeout toward endPos, and fadeout moves to none.
    /// </summary>
    void Update()
    {
        try
        {
            switch (state)
            {

                case State.fadein:
                    if (Time.time > nextStateTime)
                    {
                        SetState(State.stay, transform.localPosition, stayPos);
                    }
                    break;
                case State.stay:
                    if (Time.time > nextStateTime)
                    {
                        SetState(State.fadeout, transform.localPosition, endPos);
                    }
                    break;
                case State.fadeout:
                    if (Time.time > nextStateTime)
                    {
                        SetState(State.none, Vector3.zero, Vector3.zero);
                    }
                    break;
            }
        }
        catch (System.Exception ex)
        {
            Util.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Only direct children are toggled, so this object stays active and Update keeps running.
    /// </summary>
    void Show(bool b)
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(b);
    }
}
