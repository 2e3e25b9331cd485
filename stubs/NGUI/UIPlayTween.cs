// Stand-in for NGUI's UIPlayTween (NGUI is not served here): plays the tweens of its object, on a click of the
// object (OnClick, see UICamera.Notify) or when Play is called; with resetOnPlay each starts from its beginning.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public bool resetOnPlay = false;

    void OnClick()
    {
        if (enabled) Play(true);
    }

    public void Play(bool forward)
    {
        if (!gameObject.activeInHierarchy) return;
        foreach (UITweener tw in GetComponents<UITweener>())
        {
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
        }
    }
}
