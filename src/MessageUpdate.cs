/*
 * Shows an update message box, with either OK and Cancel or a single centred OK button, kept as
 * one static instance. Instance creates the box from a resource under the scene's UIRoot, making a
 * UIRoot when none is found, and re-activates its first child on each access. Awake replaces any
 * earlier box and wires both OK buttons to OnOK and Cancel to OnCancel. A click destroys the box
 * at once and then runs the matching callback.
 */
using UnityEngine;

//message的功能弹窗
public class MessageUpdate : MonoBehaviour
{

    public UIButton ok;

    public UIButton cancel;

    public UIButton okCenter;

    public UILabel msg;

    public UILabel msgTip;

    public System.Action okCallBack;

    public System.Action cancellCallBack;

    public UIMessageBox.BUTTON_SHOW_STYLE m_style = UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL;
    private static MessageUpdate instance;
    public static MessageUpdate Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = Common.GenerateResource("MessageUpdate", ObjectState.State.Normal);
                UIRoot parent = FindObjectOfType<UIRoot>();
                if (!parent)
                {
                    parent = Common.Instantiate(Resources.Load<UIRoot>("UIRoot"));
                }

                obj.transform.parent = parent.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                instance = obj.GetComponent<MessageUpdate>();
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

        // Any style other than OK_AND_CANCEL, None included, shows the centred button. m_style is
        // read only here, so a style set later with SetButtonStyle shows only after ClearCallBack
        // runs again.
        if (m_style == UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL)
        {
            ok.gameObject.SetActive(true);
            cancel.gameObject.SetActive(true);
        }
        else
        {
            okCenter.gameObject.SetActive(true);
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
        m_style = style;
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        ClearCallBack();
    }

    void OnOK(GameObject go)
    {
        // DestroyImmediate removes the box before the callback runs. Nulling instance lets a
        // callback that uses Instance build a new box.
        DestroyImmediate(gameObject);
        instance = null;
        if (okCallBack != null)
            okCallBack();
    }

    void OnCancel(GameObject go)
    {
        // Cancel follows the same order: the box is removed and unregistered first, then
        // cancellCallBack runs.
        DestroyImmediate(gameObject);
        instance = null;
        if (cancellCallBack != null)
            cancellCallBack();
    }
}
