using System.Collections.Generic;
using DortaLix;
using Message;
using Struct;

/// <summary>
/// Replies the server sends down about the player on its own: a result code to show
/// (MessageCodeRsp, a row of the Message table) and updated tank records (TankRecordInfoRsp), which
/// replace the player's records of those tanks, with their medals.
/// </summary>
public class DownHandlePlayer : NetInterface
{
    public void OnRegister()
    {
        Proto.delegate_MessageCodeRsp += OnMessageCode;
        Proto.delegate_TankRecordInfoRsp += OnTankRecords;
    }

    public void OnUnRegister()
    {
        Proto.delegate_MessageCodeRsp -= OnMessageCode;
        Proto.delegate_TankRecordInfoRsp -= OnTankRecords;
    }

    /// <summary>
    /// Ends the wait and shows the code's message the way the table says; a code the table lacks
    /// is shown as its number. The gate answers the login of a player who has no role on the
    /// server with the code Const.MSG_CODE_PLAYER_NOT_EXISTS: the start screen then shows its
    /// name panel.
    /// </summary>
    void OnMessageCode(MessageCodeRsp p)
    {
        Common.HideLoading();
        if ((uint)p.code == Const.MSG_CODE_PLAYER_NOT_EXISTS && UIStart.instance != null)
        {
            UIStart.instance.OnRequestPlayerLoginError_NoUser();
            return;
        }
        uint code = (uint)p.code;
        if (Table.Message.Contains(code))
        {
            UIMessageBox.Show(code);
        }
        else
        {
            UIMessageBox.ShowTip(code.ToString());
        }
    }

    void OnTankRecords(TankRecordInfoRsp p)
    {
        PlayerInfoModel info = DataWrapper.Player.instance.playerInfo;
        foreach (TankRecordInfo record in p.tank)
        {
            Replace(info.tank, record);
            if (info.player != null)
            {
                Replace(info.player.info, record);
            }
        }
        if (info.player != null)
        {
            info.GenInfo();
        }
        PlayerMedal.UpdateAllTankMadels(info.tank);
        Singleton<EventManager>.Instance.FireEvent(GameEventType.OnRecvTankRecordInfo);
    }

    static void Replace(List<TankRecordInfo> records, TankRecordInfo record)
    {
        int index = records.FindIndex(r => r.id == record.id);
        if (index < 0)
        {
            records.Add(record);
        }
        else
        {
            records[index] = record;
        }
    }
}
