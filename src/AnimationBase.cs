/*
 * Finds the Animation component on the same GameObject in Awake and cross-fades to a named clip
 * only when that name differs from the clip requested last.
 */
using UnityEngine;

public class AnimationBase: MonoBehaviour {
    private Animation anima;
    private string currentClipName;

    // Use this for initialization
    void Awake () {
        anima = gameObject.GetComponent<Animation>();
    }

    public void Play(string clipName, float speed = 1)
    {
        // A repeat call with the same name returns without restarting the fade, so callers can
        // call this every frame.
        if (currentClipName != clipName)
        {
            currentClipName = clipName;
            anima.CrossFade(currentClipName);
        }
    }

    public void SetMode(WrapMode mode)
    {
        anima.wrapMode = mode;
    }

    public void Stop()
    {
        anima.Stop();
    }
}
