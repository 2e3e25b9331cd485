/*
 * Active builds the panel from its resource only when none exists, then reuses it for every later
 * death. Show fills in the killer and restarts one timer coroutine. If the local tank is still
 * dead when the timer ends, the timer lists the living team mates. Row i of the grid stands for
 * targets[i], and the click handler depends on that. A PlayerRevive event carrying the local
 * player's id stops the timer, empties the list, points the camera back at the local tank and
 * hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DortaLix;

/// <summary>
/// The local player's death screen (UI/Battle/UIBattleDead): who destroyed the tank and with which
/// tank. After selectDelay seconds it offers the living team mates (the select-target list);
/// clicking one makes the battle camera follow that tank. It closes when the player revives.
/// </summary>
public class UIBattleDead : MonoBehaviour
{
    /// <summary>
    /// Awake sets this. OnDestroy clears it only when it still refers to this panel.
    /// </summary>
    public static UIBattleDead instance;

    private const string ResPath = "UI/Battle/UIBattleDead";

    public UILabel killerName;
    public UILabel killerTank;
    public GameObject selectTarget;
    public UIGrid targetGrid;
    public GameObject targetItem;

    public float selectDelay = 3f;

    /// <summary>
    /// Kept in the same order as the grid rows. It is rebuilt on every ShowSelectTarget call and is
    /// left empty whenever the list is hidden.
    /// </summary>
    private List<TankBase> targets = new List<TankBase>();

    /// <summary>
    /// Opens the death screen for the local player, killed by attacker (null when unknown).
    /// </summary>
    public static void Active(TankBase attacker)
    {
        if (instance == null)
        {
            GameObject go = Common.GenerateResource(ResPath, ObjectState.State.Normal);
            Common.AddToUI(go);
            instance = go.GetComponent<UIBattleDead>();
            if (instance == null)
            {
                instance = go.AddComponent<UIBattleDead>();
            }
        }
        instance.Show(attacker);
    }

    void Awake()
    {
        instance = this;
        targetItem.SetActive(false);
        selectTarget.SetActive(false);
        EventManager.Instance.Reg(GameEventType.PlayerRevive, OnBattleEvent);
    }

    void OnDestroy()
    {
        EventManager.Instance.UnReg(GameEventType.PlayerRevive, OnBattleEvent);
        if (instance == this)
        {
            instance = null;
        }
    }

    private void Show(TankBase attacker)
    {
        gameObject.SetActive(true);
        // With no known attacker both labels are cleared, so a previous death's killer does not
        // linger.
        if (attacker != null)
        {
            BattlePlayer killer = BattlePlayerManager.GetPlayer(attacker.GetPlayerID());
            killerName.text = killer != null ? killer.playername : string.Empty;
            killerTank.text = attacker.data != null ? attacker.data.Name : string.Empty;
        }
        else
        {
            killerName.text = string.Empty;
            killerTank.text = string.Empty;
        }
        // The old list is hidden and any running timer is stopped before a new one starts.
        // Otherwise a timer left over from an earlier death could open the list early.
        ShowSelectTarget(false);
        StopAllCoroutines();
        StartCoroutine(OpenSelectTarget());
    }

    private IEnumerator OpenSelectTarget()
    {
        yield return new WaitForSeconds(selectDelay);
        // Checked again after the wait: if the player revived in the meantime, the list stays
        // closed.
        if (TankPlayer.instance != null && !TankPlayer.instance.IsAlive())
        {
            ShowSelectTarget(true);
        }
    }

    /// <summary>
    /// Shows (true) the list of living team mates to follow, or hides it.
    /// </summary>
    public void ShowSelectTarget(bool b)
    {
        targets.Clear();
        if (b && TankPlayer.instance != null)
        {
            string group = TankPlayer.instance.GetGroup();
            for (int i = 0; i < SceneObjectList.tanks.Count; i++)
            {
                TankBase tank = SceneObjectList.tanks[i];
                if (tank != null && tank != TankPlayer.instance && tank.IsAlive() && tank.GetGroup() == group)
                {
                    targets.Add(tank);
                }
            }
        }
        // The list shows only when someone can be followed. A player whose whole team is dead sees
        // no empty list.
        selectTarget.SetActive(b && targets.Count > 0);
        if (!selectTarget.activeSelf)
        {
            return;
        }
        Common.SmartGrid(targetGrid, targets.Count, targetItem);
        for (int i = 0; i < targets.Count; i++)
        {
            GameObject item = targetGrid.transform.GetChild(i).gameObject;
            UILabel name = item.GetComponentInChildren<UILabel>();
            if (name != null)
            {
                BattlePlayer player = BattlePlayerManager.GetPlayer(targets[i].GetPlayerID());
                // Falls back to the tank's data name when the player entry is missing.
                name.text = player != null ? player.playername : targets[i].data.Name;
            }
            UIEventListener.Get(item).onClick = OnClickTarget;
        }
    }

    private void OnClickTarget(GameObject go)
    {
        int index = go.transform.GetSiblingIndex();
        // The list is not refreshed, so a row can outlive its tank. Clicking a mate who has since
        // died does nothing.
        if (index < targets.Count && targets[index] != null && targets[index].IsAlive())
        {
            UIAiming.Instance().SetTarget(targets[index]);
        }
    }

    private void OnBattleEvent(GameEventType ev, object[] args)
    {
        // args[0] is unboxed as uint, so the event must carry the player id as a boxed uint.
        // Another player's revival leaves this screen open.
        if (ev == GameEventType.PlayerRevive && TankPlayer.instance != null && (uint)args[0] == TankPlayer.instance.GetPlayerID())
        {
            StopAllCoroutines();
            ShowSelectTarget(false);
            UIAiming.Instance().SetTarget(TankPlayer.instance);
            gameObject.SetActive(false);
        }
    }
}
