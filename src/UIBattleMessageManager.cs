/*
 * Manages a fixed stack of UIBattleMessage rows placed at positions recorded at startup. Every add
 * first rotates the list so that slot 0 holds the row to write, then fills that row. Damage tips
 * for the same target and shot type reuse the visible row, so their damage accumulates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBattleMessageManager : MonoBehaviour
{
    /// <summary>
    /// Must hold at least one row; messagesPos[i] is the home position of slot i.
    /// </summary>
    public List<UIBattleMessage> messages = new List<UIBattleMessage>();
    public List<Vector3> messagesPos = new List<Vector3>();

    private UIGrid grid;
    public float dura = 18f;
    public bool reverse;

    private int startPos;

    void Awake()
    {
        Init();
    }

#region 初始化

    protected virtual void Init()
    {
        grid = gameObject.GetComponent<UIGrid>();

        // Reversing before positions are recorded keeps messagesPos indexed in the new order.
        if (reverse)
            messages.Reverse();

        foreach (UIBattleMessage message in messages)
        {
            messagesPos.Add(message.gameObject.transform.localPosition);
            message.gameObject.SetActive(false);
            message.dura = dura;
        }
    }

    /// <summary>
    /// Example with three rows and slot 0 active: the row in slot 2 moves to slot 0, and the rows
    /// in slots 0 and 1 move down one. With last = 1, only slots 0 and 1 swap. If slot 0 is
    /// inactive, nothing moves and that row is reused as is.
    /// </summary>
    private void AdjustPosition(int last = int.MaxValue)
    {
        if (messages[0].isActive())
        {
            if (last >= messages.Count)
                last = messages.Count - 1;

            UIBattleMessage lastmsg = messages[last];

            for (int i = last; i > 0; i--)
            {
                messages[i] = messages[i - 1];
                messages[i].StopTween();
                messages[i].gameObject.transform.localPosition = messagesPos[i];
            }

            messages[0] = lastmsg;
            messages[0].StopTween();
            messages[0].gameObject.transform.localPosition = messagesPos[0];
        }
    }
#endregion
#region 简单的聊天记录

    public void AddSimpleMsg(string str, Color color)
    {
        AdjustPosition();
        messages[0].SetMessage(str, color);
    }
#endregion

#region 带图片的聊天记录

    public void AddSpriteChat(string leftStr, Color leftColor, string spriteName, Color spriteColor, string rightStr, Color rightColor)
    {
        AdjustPosition();
        messages[0].SetMessage(leftStr, leftColor, spriteName, spriteColor, rightStr, rightColor);
    }
#endregion

#region 伤害提示

    public void AddAttackMessage(uint target, int damage, byte shootType)
    {
        // follow is the index of a visible row showing the same target and shot type, or -1 when
        // there is none.
        int follow = -1;
        for (int i = 0; i < messages.Count; i++)
        {
            var item = messages[i];
            if (item.isActive() && item.hurt_target == target && item.hurt_shootType == shootType)
            {
                follow = i;
                break;
            }
        }
        if(follow == -1)
            AdjustPosition();
        else
            AdjustPosition(follow);

        // follow != -1 makes the row add the damage to its total instead of replacing it.
        messages[0].SetMessage(target, damage, shootType, follow != -1); // 伤害提示
    }
    #endregion
}
