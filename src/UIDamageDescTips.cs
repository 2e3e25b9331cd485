/*
 * A single tip panel that describes one kind of combat score. Show creates it from a prefab on
 * first use, moves it under the given parent and position, writes the text chosen by HurtInfoType,
 * and shows one icon. Awake records the instance, hides every icon and makes each close button
 * destroy the panel, while Close only hides it.
 */
using UnityEngine;
using DataWrapper;
using Table;

public class UIDamageDescTips : MonoBehaviour
{
    public UISprite[] icons;
    public UILabel desc1;
    public UILabel desc2;
    public UILabel num;
    public GameObject[] closes;

    public static UIDamageDescTips instance;
    /// <summary>
    /// GameObject of the panel, set only when Show creates it and returned by every Show.
    /// </summary>
    private static GameObject obj;
    // Use this for initialization

    private void Awake()
    {
        instance = this;
        foreach (GameObject obj in closes)
        {
            UIEventListener.Get(obj.gameObject).onClick = delegate (GameObject go) {
                Destroy(gameObject);
            };
        }
        foreach (UISprite icon in icons)
        {
            icon.gameObject.SetActive(false);
        }
    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaves only icons[index] shown; Show uses indices 0 to 5, so icons needs at least six
    /// entries.
    /// </summary>
    public void EnableIcon(int index)
    {
        foreach (UISprite icon in icons)
        {
            icon.gameObject.SetActive(false);
        }
        icons[index].gameObject.SetActive(true);
    }


    /// <summary>
    /// Hides instead of destroying, so the next Show reuses the panel.
    /// </summary>
    public static void Close()
    {
        if (instance)
        {
            instance.gameObject.SetActive(false);
        }
    }

    public static GameObject Show(HurtInfoType type, Transform parent, Vector3 localPosition, string value, string num)
    {
        if (instance == null)
        {
            // This local hides the static field; the code below uses the static instance that the
            // new component's Awake sets, and obj keeps its GameObject.
            GameObject instance = UIManager.Instance.CreateUI("UI/Tips/UIDamageDesc", false);
            obj = instance;
            var ins = instance.GetComponent<UIDamageDescTips>();
            instance.name = "UIDamageDesc";
        }
        // Runs on every call, so an existing panel can be moved under another parent.
        Common.AddToParent(obj.transform, parent);
        instance.gameObject.SetActive(true);
        instance.gameObject.transform.localPosition = localPosition;
        switch (type)
        {
            case HurtInfoType.Hurt:
                instance.desc2.text = string.Format("造成伤害x{0}", value);
                instance.EnableIcon(4);
                break;
            case HurtInfoType.HelpHurt:
                instance.desc2.text = string.Format("协助伤害x{0}", value);
                instance.EnableIcon(1);
                break;
            case HurtInfoType.Broken:
                instance.desc2.text = string.Format("击伤坦克x{0}", value);
                instance.EnableIcon(3);
                break;
            case HurtInfoType.Destroy:
                instance.desc2.text = string.Format("击毁坦克x{0}", value);
                instance.EnableIcon(5);
                break;
            case HurtInfoType.Found:
                instance.desc2.text = string.Format("首次点亮x{0}", value);
                instance.EnableIcon(0);
                break;
            case HurtInfoType.AtkBase:
                instance.desc2.text = string.Format("占旗得分x{0}", value);
                instance.EnableIcon(2);
                break;
            case HurtInfoType.DefBase:
                instance.desc2.text = string.Format("守旗得分x{0}", value);
                instance.EnableIcon(2);
                break;
            // These types clear both labels and leave the icons unchanged; num is still written.
            case HurtInfoType.None:
            case HurtInfoType.Assist:
            case HurtInfoType.Fire:
            case HurtInfoType.MaxType:
                instance.desc1.text = string.Empty;
                instance.desc2.text = string.Empty;
                break;

            default:
                break;
        }
        instance.num.text = num;
        return obj;
    }
}
