using System.Collections;
using UnityEngine;
using DortaLix;

/// <summary>
/// The in-battle guide panel of the online battles (UI/Guide/BattleGuide2): a hint line, the swipe
/// hand and a highlight ring over a HUD control. In the guided first battles BattleGuideManager's
/// steps drive it. In a later battle, while the player has not yet seen every simple hint, Init
/// turns on the simple hints: the first shot that does not get through the armour and the first
/// ricochet each explain themselves once (remembered in the "battleGuideSimpleHints" pref).
/// The game's input code reports the guide's events through FireEvent.
/// </summary>
public class UIBattleGuideSimple : MonoBehaviour
{
    public static UIBattleGuideSimple instance;

    private const string HintsPref = "battleGuideSimpleHints";
    private const int HintNoPenetration = 1;
    private const int HintRicochet = 2;
    private const int AllHints = HintNoPenetration | HintRicochet;

    public UILabel hint;
    public GameObject swipeHand;
    public UISprite hightLight;

    public float hintTime = 4f;

    private bool simpleHints;
    private Coroutine hideHint;

    /// <summary>
    /// Whether the simple hints still have something to teach this player.
    /// </summary>
    public static bool CanGuide()
    {
        return (GamePlayerPrefs.GetInt(HintsPref, 0) & AllHints) != AllHints;
    }

    /// <summary>
    /// Reports a guide event: the simple hints react to it, and it goes on to the event listeners
    /// (the guide steps).
    /// </summary>
    public static void FireEvent(GameEventType ev, params object[] args)
    {
        if (instance != null)
        {
            instance.OnGuideEvent(ev);
        }
        EventManager.Instance.FireEvent(ev, args);
    }

    void Awake()
    {
        instance = this;
        hint.gameObject.SetActive(false);
        swipeHand.SetActive(false);
        hightLight.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Init()
    {
        simpleHints = true;
    }

    private void OnGuideEvent(GameEventType ev)
    {
        if (!simpleHints)
        {
            return;
        }
        switch (ev)
        {
            case GameEventType.PlayerNoPenetration:
                ShowOnce(HintNoPenetration, Common.Localized("未能击穿,瞄准敌人装甲薄弱的侧面和后部"));
                break;
            case GameEventType.PlayerRicochet:
                ShowOnce(HintRicochet, Common.Localized("炮弹被弹开了,尽量垂直于装甲射击"));
                break;
        }
    }

    private void ShowOnce(int bit, string text)
    {
        int shown = GamePlayerPrefs.GetInt(HintsPref, 0);
        if ((shown & bit) != 0)
        {
            return;
        }
        GamePlayerPrefs.SetInt(HintsPref, shown | bit, true);
        ShowHint(text, true);
    }

    /// <summary>
    /// Shows text on the hint line; with autoHide it goes again after hintTime seconds.
    /// </summary>
    public void ShowHint(string text, bool autoHide)
    {
        if (hideHint != null)
        {
            StopCoroutine(hideHint);
            hideHint = null;
        }
        hint.text = text;
        hint.gameObject.SetActive(true);
        if (autoHide)
        {
            hideHint = StartCoroutine(HideHintLater());
        }
    }

    private IEnumerator HideHintLater()
    {
        yield return new WaitForSeconds(hintTime);
        hint.gameObject.SetActive(false);
        hideHint = null;
    }

    public void ShowSwipeHand(bool b)
    {
        swipeHand.SetActive(b);
    }

    public void ShowJoystickMove()
    {
        ShowHightLight(UIBattle.instance.go_move_joystick.transform, 350);
    }

    public void ShowJoystickFire()
    {
        ShowHightLight(UIBattle.instance.go_fire_joystick.transform, 200);
    }

    public void ShowSniper()
    {
        ShowHightLight(UIBattle.instance.Go_BtnSnipe.transform, 200);
    }

    public void HideHightLight()
    {
        hightLight.gameObject.SetActive(false);
    }

    private void ShowHightLight(Transform target, int size)
    {
        hightLight.gameObject.SetActive(true);
        hightLight.transform.position = target.position;
        hightLight.SetDimensions(size, size);
    }
}
