using UnityEngine;

/// <summary>
/// The script of the "not enough" window (prefab UI/Common/AlertBuy) that UIAlert.ShowAlert opens:
/// its message, and an OK button that runs the given action (the way to get more) and closes it,
/// unless the action already has. One window at a time: instance is the open one.
/// </summary>
public class AlertBuyBase : MonoBehaviour
{
    public static AlertBuyBase instance;

    public UILabel message;
    public GameObject btnOk;
    public GameObject btnCancel;

    private System.Action onOk;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Show(string text, System.Action ok)
    {
        message.text = text;
        onOk = ok;
        UIEventListener.Get(btnOk).onClick = OnOk;
        UIEventListener.Get(btnCancel).onClick = OnCancel;
    }

    void OnOk(GameObject go)
    {
        System.Action ok = onOk;
        onOk = null;
        if (ok != null)
        {
            ok();
        }
        if (this != null)
        {
            Destroy(gameObject);
        }
    }

    void OnCancel(GameObject go)
    {
        Destroy(gameObject);
    }
}
