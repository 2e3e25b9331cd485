/*
 * Static entry points for player-facing messages. A numbered message is looked up in
 * Table.Message, formatted with the caller's arguments and routed by its table type: to a timed
 * tip window, a small notify window, a horizontal roll, or a static roll-up queue. Prompts with
 * buttons go to the shared MessagePrompt or MessageUpdate objects, whose callbacks are cleared
 * before each new message. The roll-up queue and its tick are static, so they outlive any one
 * instance until OnDestroy resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMessageBox : MonoBehaviour
{
    public enum BUTTON_SHOW_STYLE
    {
        None,
        BUTTON_OK,
        BUTTON_OK_AND_CANCEL,
        CANCEL_SHOW
    };

    public enum Type
    {
        Tip = 1,
        Notify = 2,
        Roll = 3,
        BattleMessage = 4,
        BuyMoneny = 5,
        BuyEneny = 6,
        BuyDims = 7,
        BuyProp = 8,

        //通用提示，响应服务器协议
        Roll200 = 200,
        //上滚显示滚动消息
        RollUp201 = 201,
        //最终上滚信息
        RollUp202 = 202,

        SpawnBatchMessage = 203,	// 兵种入侵消息
        SpawnBossMessage = 204, // boss入侵

    }

    /// <summary>
    /// A shared no-op callback, reused by the one-argument Show so OK-only prompts still get a
    /// non-null delegate.
    /// </summary>
    static System.Action cbb;

    /// <summary>
    /// 滚屏消息队列, 这些消息会上下滚动
    /// </summary>
    static List<string> rollUpWindMsgList = new List<string>();

    /// <summary>
    /// 滚屏消息队列时间计数
    /// </summary>
    static float rollUpWindMsgIntervalTick = 0;

    /// <summary>
    /// 显示消息框
    /// </summary>
    /// 
    public static void Show(string msg, BUTTON_SHOW_STYLE style = BUTTON_SHOW_STYLE.BUTTON_OK)
    {
        string result = Common.Localized(msg);
        if (cbb == null)
        {
            cbb = delegate { };
        }

        // This form defaults to an OK-only button, while the callback overload it calls defaults
        // to OK and Cancel.
        Show(result, cbb, style);
    }

    public static void ShowDebug(string msg)
    {

    }

    void OnDestroy()
    {
        rollUpWindMsgList.Clear();
        rollUpWindMsgIntervalTick = 0;
    }


    public static string GetMsg(uint id)
    {
        string msg = Table.Message.GetTipUnescape(id);

        // Missing text falls back to the id itself, so id 42 with no entry returns "42".
        if (string.IsNullOrEmpty(msg))
        {
            return id.ToString();
        }

        return msg;
    }

    public static void Show(uint id, params object[] vars)
    {
        // Id 0 means no message and is ignored before any table lookup.
        if (id == 0)
        {
            return;
        }

        string txt = Table.Message.GetTipUnescape(id);
        string str = string.Format(txt, vars);

        Type type = (Type)Table.Message.Get(id).Type;

        switch (type)
        {
            case Type.Tip:
                ShowTip(Common.Localized(str));
                break;

            case Type.Notify:
                Notify(Common.Localized(str), 1.5f);
                break;

            case Type.Roll:
            case Type.Roll200:
                UIMessageBox.ShowRoll(Common.Localized(str));
                break;

            case Type.BattleMessage:
                UIMessageBox.Notify(Common.Localized(str), 1.5f);
                break;

			// Every type without its own case goes to the roll-up queue, including the Buy types,
			// RollUp201/202 and the spawn messages.
			default:
				ShowTipInterval(Common.Localized(str));
				break;
        }
    }

    /// <summary> 上滚显示信息列表 </summary>
    public static void ShowTipInterval( string msg)
    {
        rollUpWindMsgList.Add(msg);
    }

    /// <summary>
    /// 错误消息提示窗口（提示消息）
    /// </summary>
    /// <param name="msg"></param>
    public static void ShowTip(string msg)
    {
        GameObject go = UIManager.Instance.CreateUI("UI/Common/MessageWind", false);
        // Each call creates a new window under the first UIRoot found and destroys it after 5
        // seconds, so several tips can be on screen at once.
        go.transform.parent = FindObjectOfType<UIRoot>().transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponentInChildren<UILabel>().text = msg;
        Destroy(go, 5);
    }

    /// <summary>
    /// 小的提示窗口（兑换提示）
    /// </summary>
    /// <param name="msg"></param>
    public static void Notify(string msg, float time = 1.5f)
    {
        // During a guide the message is dropped, not deferred.
        if (UIGuideManager.guiding)
        {
            return;
        }

        if (MessageLittleWindow.instance == null)
        {
            GameObject go = UIManager.Instance.CreateUI("UI/Common/MessageLittleWindow", false);
            go.GetComponent<MessageLittleWindow>().dura = time;
            go.transform.parent = FindObjectOfType<UIRoot>().transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponentInChildren<UILabel>().text = msg;
            
            TweenAlpha tweenAlpha = go.GetComponentInChildren<TweenAlpha>();
            // Shifts the fade to match the display time. At the default 1.5 s the delay is
            // unchanged; at 3 s the fade starts 1.5 s later, in step with the Destroy below.
            tweenAlpha.delay = tweenAlpha.delay + time - 1.5f;
            Destroy(go, time);
        }
        else
        {
            // While a small window is up, the message is retried after that window's remaining
            // time by a coroutine on the SystemLoader instance. If another window is up by then,
            // it waits again.
            float remain = MessageLittleWindow.instance.remain;
            SystemLoader.GetInstance().StartCoroutine(DelayShow(remain, msg, time));
        }
    }

    static IEnumerator DelayShow(float f, string msg, float time)
    {
        yield return new WaitForSeconds(f);
        // The text passes through Common.Localized again before display.
        Notify(Common.Localized(msg), time);
    }

    /// <summary>
    /// 滚动消息提示窗口（横向滚动提示窗口）
    /// </summary>
    /// <param name="msg"></param>
    public static void ShowRoll(string msg)
    {
        // The roll window is created once and reused; each message is appended to it.
        if (MessageRoll.instance == null)
        {
            GameObject go = UIManager.Instance.CreateUI("UI/Common/MessageRoll", false);
            MessageRoll.instance = go.GetComponent<MessageRoll>();
            go.transform.parent = FindObjectOfType<UIRoot>().transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }

        MessageRoll.instance.AddMessage(msg);
    }

    // 需要用户确认的提示窗口
    public static void Show(string msg, System.Action ok, BUTTON_SHOW_STYLE style = BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL)
    {
        MessagePrompt.Instance.SetButtonStyle(style);
        // Clearing first stops callbacks from an earlier prompt firing for this one. This overload
        // shows msg as given, while the two-callback overload below localizes it.
        MessagePrompt.Instance.ClearCallBack();
        MessagePrompt.Instance.SetMessage(msg);
        MessagePrompt.Instance.okCallBack = ok;
        MessagePrompt.Instance.gameObject.SetActive(true);
    }

    public static void ShowUpdate(string msg, string tip, System.Action ok, System.Action cancel, BUTTON_SHOW_STYLE style = BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL)
    {
        MessageUpdate.Instance.SetButtonStyle(style);
        MessageUpdate.Instance.ClearCallBack();
        MessageUpdate.Instance.SetMessage(msg);
        MessageUpdate.Instance.okCallBack = ok;
        MessageUpdate.Instance.cancellCallBack = cancel;
        MessageUpdate.Instance.gameObject.SetActive(true);
        MessageUpdate.Instance.msgTip.text = tip;

    }

    /// <summary>
    /// 取消提示框
    /// </summary>
    public static void Cancel()
    {
            MessagePrompt.Instance.ClearCallBack();
            MessagePrompt.Instance.gameObject.SetActive(false);
    }

    public static void Show(string msg, System.Action ok, System.Action cancel)
    {
        MessagePrompt.Instance.SetButtonStyle(BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
        MessagePrompt.Instance.ClearCallBack();
        MessagePrompt.Instance.SetMessage(Common.Localized(msg));
        MessagePrompt.Instance.okCallBack = ok;
        MessagePrompt.Instance.cancellCallBack = cancel;
        MessagePrompt.Instance.gameObject.SetActive(true);
    }
}
