using System.Collections.Generic;
using UnityEngine;
using DortaLix;
using Message;

/// <summary>
/// A player's records and medals (scenario achievement), opened with the player's uid, name and
/// clanID. The records at hand (PlayerInfoModel) show at once when they are that player's (the
/// login brings the player's own); otherwise they are asked for and show when they come
/// (OnRecvPlayerRecordInfo). The medals of the player's tanks are listed as UIMedal rows, which
/// open the medal's detail.
/// </summary>
public class UIAchievement : UIController
{
    public UILabel playerName;
    public UILabel fightTimes;
    public UILabel fightWin;
    public UILabel fightFail;
    public UILabel survive;
    public UILabel totalDamage;
    public UILabel totalExp;
    public UILabel totalLight;
    public UILabel hitTimes;
    public UILabel fireTimes;
    public UILabel maxExp;
    public UILabel maxDestroy;
    public UIGrid medalGrid;
    public UIMedal medal;

    private int uid;
    private string playerNameText;

    public override void OnInit(Parameters param)
    {
        uid = int.Parse(param["uid"]);
        playerNameText = param["name"];
        EventManager.Instance.Reg(GameEventType.OnRecvPlayerRecordInfo, this);

        PlayerRecordInfoRsp records = DataWrapper.Player.instance.playerInfo.player;
        if (records != null && records.uid == uid)
        {
            Show();
            return;
        }
        PlayerRecordInfoReq req = new PlayerRecordInfoReq();
        req.uid = uid;
        Common.SendNewProto(req, true, false, 254u);
    }

    public override void OnExit()
    {
        EventManager.Instance.UnReg(GameEventType.OnRecvPlayerRecordInfo, this);
    }

    public override void OnEvent(DortaLix.Event e)
    {
        Show();
    }

    void Show()
    {
        PlayerInfoModel info = DataWrapper.Player.instance.playerInfo;
        playerName.text = playerNameText;
        fightTimes.text = info.fightTimes.ToString();
        fightWin.text = info.fightWin.ToString();
        fightFail.text = info.fightFail.ToString();
        survive.text = info.survive.ToString();
        totalDamage.text = info.totalDamage.ToString();
        totalExp.text = info.totalExp.ToString();
        totalLight.text = info.totalLight.ToString();
        hitTimes.text = info.hitTimes.ToString();
        fireTimes.text = info.fireTimes.ToString();
        maxExp.text = info.maxExp.ToString();
        maxDestroy.text = info.maxDestroy.ToString();

        List<Struct.HonorInfo> medals = new List<Struct.HonorInfo>();
        foreach (Struct.TankRecordInfo record in info.tank)
            medals.AddRange(record.honor);
        Common.SmartGrid(medalGrid, medals.Count, medal.gameObject);
        for (int i = 0; i < medals.Count; i++)
            medalGrid.transform.GetChild(i).GetComponent<UIMedal>().SetMedal(medals[i]);
    }
}
