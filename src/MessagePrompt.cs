/*
 * Shows one modal message box, with either OK and Cancel or a centred OK button, kept as a single
 * static instance. Instance builds the box from a resource under the scene's UIRoot, creating a
 * UIRoot when none is found. Awake registers the box, replaces any earlier one and wires the
 * buttons. Callers then set the text, style and callbacks. A button click destroys the box before
 * invoking its callback, and disabling the box clears the UIBlurHide overlay.
 */
using UnityEngine;

//message的功能弹窗
public class MessagePrompt : MonoBehaviour
{

    public UIButton ok;

    public UIButton cancel;

    public UIButton okCenter;

    public UILabel msg;

    public System.Action okCallBack;

    public System.Action cancellCallBack;

    public UIMessageBox.BUTTON_SHOW_STYLE m_style = UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL;
    private static MessagePrompt instance;
    public static MessagePrompt Instance
    {
        get
        {
            // A new box is built only when none is registered; every access re-activates the first
            // child, so a reused box becomes visible again.
            if (instance == null)
            {
                GameObject obj = Common.GenerateResource("MessagePrompt", ObjectState.State.Normal);
                UIRoot parent = FindObjectOfType<UIRoot>();
                if (!parent)
                {
                    parent = Common.Instantiate(Resources.Load<UIRoot>("UIRoot"));
                }

                obj.transform.parent = parent.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                instance = obj.GetComponent<MessagePrompt>();
            }

            instance.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            return instance;
        }
    }
    
    //防止
    public void ClearCallBack()
    {
        UIEventListener.Get(ok.gameObject).onClick = OnOK;
        UIEventListener.Get(okCenter.gameObject).onClick = OnOK;
        UIEventListener.Get(cancel.gameObject).onClick = OnCancel;
        okCenter.gameObject.SetActive(false);
        ok.gameObject.SetActive(false);
        cancel.gameObject.SetActive(false);

        // All three buttons are hidden first. None leaves them hidden, OK_AND_CANCEL shows the
        // pair, and any other style shows only the centred button.
        switch (m_style)
        {
            case UIMessageBox.BUTTON_SHOW_STYLE.None:
                ok.gameObject.SetActive(false);
                cancel.gameObject.SetActive(false);
                break;
            case UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL:
                ok.gameObject.SetActive(true);
                cancel.gameObject.SetActive(true);
                break;
            default:
                okCenter.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// If enable is active when destroying, OnDisable() will not be executed.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetMessage(string msg)
    {
        this.msg.text = msg;

    }

    public void SetButtonStyle(UIMessageBox.BUTTON_SHOW_STYLE style)
    {
        // m_style is read only in ClearCallBack, so a style set here changes the buttons only
        // after ClearCallBack runs again.
        m_style = style;
    }

    public void SetMessage(string msg, int type)
    {
        this.msg.text = msg;
    }


    void Awake()
    {
        if (instance != null)
        {
            // A new box replaces the earlier one, so only one box stays registered.
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        ClearCallBack();
    }

    void OnOK(GameObject go)
    {
        Destroy(gameObject);
        // Instance is cleared before the callback, so a callback that opens another prompt through
        // Instance gets a fresh box; Destroy removes this one only at the end of the frame.
        instance = null;
        if (okCallBack != null)
            okCallBack();
    }

    void OnCancel(GameObject go)
    {
        Destroy(gameObject);
        instance = null;
        if (cancellCallBack != null)
            cancellCallBack();
    }
    void OnDisable()
    {
        // This also runs when the box is destroyed while enabled, so closing it with either button
        // removes the blur.
        UIBlurHide.UnHide();
    }
}
