/*
 * Shows a timed agree/disagree prompt. ShowRequest stores the text and both callbacks in statics
 * and instantiates the prompt prefab, whose Awake reads them, wires the buttons and starts an
 * eight-second auto-hide. Either button runs its callback, then Hide reverses the tween and
 * destroys the object once the tween ends.
 */
using UnityEngine;
using System.Collections;

public class UIRequest : MonoBehaviour
{
    public UILabel content;
    public GameObject agreeBtn;
    public GameObject disagreeBtn;

    public TweenPosition tween;

    static string strContent = string.Empty;

    public delegate void UIRequestCallback();

    static UIRequestCallback agreeCallback;
    static UIRequestCallback disagreeCallback;

    static UIRequest current;

    void Awake()
    {
        current = this;
        UIEventListener.Get(agreeBtn).onClick = OnClickAgree;
        UIEventListener.Get(disagreeBtn).onClick = OnClickDisAgree;

        content.text = strContent;
        StartCoroutine(DeActivate(8f));
    }

    IEnumerator DeActivate(float t)
    {
        yield return new WaitForSeconds(t);

        Hide();
    }

    public static void ShowRequest(string str, UIRequestCallback agree, UIRequestCallback disAgree)
    {
        // Requests made while SysEnv.isGameRun is false are dropped without storing their
        // callbacks.
        if (!SysEnv.isGameRun)
            return;

        // Callbacks are static, so a later ShowRequest replaces them for every prompt still on
        // screen.
        agreeCallback = agree;
        disagreeCallback = disAgree;

        strContent = str;
        GameObject obj = Common.GenerateResource("Common/UIRequest");
        Common.AddToUI(obj);
    }

    void OnClickAgree(GameObject go)
    {
        if (null != agreeCallback)
            agreeCallback();
        Hide();
    }

    void OnClickDisAgree(GameObject go)
    {
        if (null != disagreeCallback)
            disagreeCallback();
        Hide();
    }

    void Hide()
    {
        tween.PlayReverse();
        Destroy(gameObject, tween.duration);
    }

    void OnDestroy()
    {
        // Only the most recent prompt clears the statics, so an older prompt destroyed later
        // leaves the callbacks of a newer prompt in place.
        if (current != this)
            return;
        current = null;
        disagreeCallback = null;
        agreeCallback = null;
    }
}
