/*
 * One item of a looping carousel owned by a UISpecialView. Move shifts index by one and maps it to
 * a signed distance delta from the centre. The item is then placed at cellWidth or cellHeight
 * times delta plus offset and scaled down by scale times |delta|. It usually tweens there over the
 * view's duration, but it jumps when delta changes sign, which happens when it wraps from one end
 * to the other.
 */
using System;
using UnityEngine;

public class UISpecialItem : MonoBehaviour
{
    public enum Direction
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }

    public UISpecialView specialView;
    public int index;
    public int delta;
    [HideInInspector]
    public int oldDelta;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Move(Direction dir)
    {
        if (dir == Direction.Up || dir == Direction.Left)
        {
            index++;
        }
        if (dir == Direction.Down || dir == Direction.Right)
        {
            index--;
        }

        // With 5 children, center is 2 and slots 0 to 4 give deltas 0, 1, 2, -2 and -1.
        int center = specialView.childs.Count/2;
        int slot = (index % specialView.childs.Count + specialView.childs.Count) % specialView.childs.Count;
        delta = slot > center ? -center + Mathf.Abs(slot - center) - 1 : slot;
        // Only a strictly negative product counts as a sign change; moving to or from delta 0
        // still tweens.
        if (delta * oldDelta < 0)
        {
            if (specialView.horizontal)
            {
                transform.localPosition = new Vector3(specialView.cellWidth*delta + specialView.offset, 0, 0);
            }
            if (specialView.vetical)
            {
                transform.localPosition = new Vector3(0, specialView.cellHeight*delta + specialView.offset, 0);
            }
            // For example, a scale of 0.1 and |delta| 2 give a local scale of 0.8.
            transform.localScale = Vector3.one*(1 - (float) specialView.scale*Mathf.Abs(delta));
            // Depth falls as |delta| grows, so items further from the centre draw behind.
            gameObject.GetComponent<UIWidget>().depth = -Mathf.Abs(delta);
        }
        else
        {
            // New tweens are added on each move and destroyed 0.1 seconds after they finish; they
            // start from the current position and scale.
            TweenPosition tp = gameObject.AddComponent<TweenPosition>();
            tp.from = transform.localPosition;
            if (specialView.horizontal)
            {
                tp.to = new Vector3(specialView.cellWidth*delta + specialView.offset, 0, 0);
            }
            if (specialView.vetical)
            {
                tp.to = new Vector3(0, specialView.cellHeight*delta + specialView.offset, 0);
            }
            tp.duration = specialView.duration;
            Destroy(tp, specialView.duration + 0.1f);
            TweenScale ts = gameObject.AddComponent<TweenScale>();
            ts.from = transform.localScale;
            ts.to = Vector3.one*(1 - (float) specialView.scale*Mathf.Abs(delta));
            ts.duration = specialView.duration;
            Destroy(ts, specialView.duration + 0.1f);
            gameObject.GetComponent<UIWidget>().depth = -Mathf.Abs(delta);
        }
        // Index wraps after delta is computed; delta already reduces the index modulo Count.
        if (index >= specialView.childs.Count)
        {
            index = 0;
        }
        else if (index < 0)
        {
            index = specialView.childs.Count - 1;
        }
        // Kept for the sign-change test on the next move.
        oldDelta = delta;
    }
}
