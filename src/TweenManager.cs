/*
 * Drives a group of NGUI tweeners together and skips null entries. Awake snaps all of them to
 * their end state. Reset plays forward from the start using SystemLoader's shared duration, and
 * Reverse plays back from the end.
 */
using UnityEngine;

public class TweenManager : MonoBehaviour
{
    public UITweener[] tweeners;

    public TweenManager()
    {
    }

    // Use this for initialization
    void Awake()
    {
        Close();
    }

    public void Reverse()
    {
        foreach (UITweener t in tweeners) {
            if (t != null) {
                t.Sample(1, false);
                t.PlayReverse();
            }
        }
    }

    public void Reset()
    {
        foreach (UITweener t in tweeners) {
            if (t != null) {
                t.duration = SystemLoader.Instance.tweenDuration;
                t.Sample(0, false);
                t.PlayForward();
            }
        }
    }

    public void Close()
    {
        foreach (UITweener t in tweeners) {
            if (t != null) {
                t.Sample(1, true);
            }
        }
    }
}
