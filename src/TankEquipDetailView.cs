/*
 * Shows a detail panel that compares one tank component (gun, turret, radio, engine, track or
 * body) with the part the current tank has, and sets up the buttons to equip or develop it.
 * Refresh(EquipType, int) is the entry point. It stores the selected type and id, calls the
 * matching RefreshX method to fill the stat grid, the price and exp labels and the buttons, and
 * computes four "Up" strength values with the candidate put in place of the tank's own part.
 * RefreshBar then computes the tank's current strengths, and Update eases both sets of progress
 * bars toward these targets on every frame. All data is read from the static TankEquipView.tank
 * and Player.instance, and the click handlers later build their server requests from the stored
 * type and id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Table;
using DataWrapper;
using Message;

public class TankEquipDetailView : MonoBehaviour
{
    public UILabel tankEquipName;

    /// <summary>
    /// Template row passed to Common.SmartGrid. Refresh reads the grid's children by index as
    /// TankEquipDetailItemView, so this prefab must carry that component.
    /// </summary>
    public TankEquipDetailItemView item;
    public UIGrid grid;
    /// <summary>
    /// One button serves both the equip action and the develop action. RefreshButtons reassigns its
    /// click handler and label on every refresh, depending on whether the component is owned.
    /// </summary>
    public GameObject button;
    public GameObject hasEquip;
    public UISprite moneySprite;

    public UILabel money;
    public UILabel point;
    public GameObject exp;
    public GameObject jinbi;

    public UIScrollView scrollview;

    /// <summary>
    /// id and type hold the last selection made through Refresh. OnEquip, OnYanFa and OnStrengthen
    /// read them when clicked, so they always refer to whatever the panel was last refreshed with.
    /// </summary>
    public int id;
    public EquipType type;
    public GameObject xiaohao;

    /// <summary>
    /// Row labels, one array per component kind. Refresh pairs key[i] with data[i], so each array's
    /// order and length must match the value array built in the corresponding RefreshX method.
    /// </summary>
    string[] engine_keys;
    string[] radio_keys;
    string[] track_keys;
    string[] turret_keys;
    string[] body_keys;
    /// <summary>
    /// Sprite names for the comparison arrow in each row: up is used when the candidate value
    /// counts as better or equal-signed, down when it counts as worse.
    /// </summary>
    public string up;
    public string down;
    /// <summary>
    /// Lets InitAttrName build the label arrays only once, although both Awake and Refresh call it.
    /// </summary>
    bool attrNameInit = false;

    /// <summary>
    /// Bars that show the candidate ("Up") strengths. The plain bars below show the tank's current
    /// strengths, and SwapDepth decides which bar of each pair is drawn in front.
    /// </summary>
    public UIProgressBar huoBarUp;
    public UIProgressBar fanghuBarUp;
    public UIProgressBar jidongBarUp;
    public UIProgressBar yinbiBarUp;

    public UIProgressBar huoBar;
    public UIProgressBar fanghuBar;
    public UIProgressBar jidongBar;
    public UIProgressBar yinbiBar;

    /// <summary>
    /// Targets for the Up bars, written by Refresh(EquipType, int) and read every frame by Update.
    /// </summary>
    float huoliValueUp;
    float fanghuValueUp;
    float jidongValueUp;
    float yinbiValueUp;

    /// <summary>
    /// Targets for the current bars, written by RefreshBar.
    /// </summary>
    float huoliValue;
    float fanghuValue;
    float jidongValue;
    float yinbiValue;

    /// <summary>
    /// Unity does not run Awake on an object that has never been active. Because of that, Refresh
    /// may arrive first, which is why it also calls InitAttrName.
    /// </summary>
    void Awake()
    {
        InitAttrName();
    }

    /// <summary>
    /// Resolves every label through Common.Localized a single time and caches the results, so the
    /// refreshes after that do no localization lookups.
    /// </summary>
    void InitAttrName()
    {
        if (attrNameInit) return;
        attrNameInit = true;
        // Three rows, matching Power * 0.01, Strength and Weight in RefreshEngine.
        engine_keys = new string[]{
        Common.Localized("发动机功率 (马力)"),
        Common.Localized("强度"),
        Common.Localized("重量 (kg)")};
        // Two rows, matching RadioDistance and Weight in RefreshRadio.
        radio_keys = new string[]{
        Common.Localized("通信距离 (米)"),
        Common.Localized("重量 (kg)"),
        };
        // Four rows, matching LoadBearing / 100, WheelSpeed / 100, Weight and Strenght in
        // RefreshTrack, in that order.
        track_keys = new string[]{
        Common.Localized("最大载重量 (吨)"),
        Common.Localized("旋转速度 (度/秒)"),
        Common.Localized("重量 (kg)"),
        Common.Localized("强度"),
        };
        // Seven rows: the three parts of the parsed Armor string, then TurretRotateSpeed / 100,
        // View, Weight and Strength, as built in RefreshTurret.
        turret_keys = new string[]{
        Common.Localized("装甲厚度前"),
        Common.Localized("装甲厚度侧"),
        Common.Localized("装甲厚度后"),
        Common.Localized("旋转速度 (度/秒)"),
        Common.Localized("观察范围 (米)"),
        Common.Localized("重量 (kg)"),
        Common.Localized("强度")
        };
        // Thirteen rows, one for each entry of RefreshBody's datas array, in the same order from
        // TurretDownAngel through ClimbingAngle.
        body_keys = new string[]{
      Common.Localized("火炮俯角(度)"),
      Common.Localized("火炮仰角(度)"),
      Common.Localized("生命值"),
      Common.Localized("前面护甲"),
      Common.Localized("侧面护甲"),
      Common.Localized("后面护甲"),
      Common.Localized("前进速度(km/h)"),
      Common.Localized("后退速度(km/h)"),
      Common.Localized("静止隐蔽系数"),
      Common.Localized("静止开火系数"),
      Common.Localized("移动隐蔽系数"),
      Common.Localized("移动开火系数"),
      Common.Localized("爬坡度"),

        };
    }



    /// <summary>
    /// Resets the money sprite to "2" on every call because RefreshBody switches it to "1" for
    /// GType 1 tanks, and otherwise the gold icon would remain when another component is shown
    /// next.
    /// </summary>
    public void Refresh(EquipType type, int id)
    {
        moneySprite.spriteName = "2";
        InitAttrName();
        this.type = type;
        this.id = id;
        // Every case follows the same pattern. It fetches the player's owned record (null when not
        // owned) and the table row for id. It fills the grid through RefreshX, using the fitted
        // part when tank.have is true and the tank's default part otherwise. It then computes the
        // four Up strengths with the candidate substituted into its own slot.
        switch (type)
        {
            case EquipType.Gun:
                // A null result here means the player has not developed this gun; RefreshGun then
                // treats it as not owned.
                PlayerTankEquipGun gun = DataWrapper.Player.instance.FindGun(id);
                TankComponentGun data = TankComponentGun.Get((uint)id);
                RefreshGun(TankEquipView.tank.have ?TankEquipView.tank.gun.data :TankEquipView.tank.defaultGun.data, gun, data);
                // For an owned tank the candidate is combined with the fitted parts; otherwise it
                // is combined with the default parts. Fire power is taken from the candidate gun
                // alone, while defense and hide are read unchanged from the whole tank.
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(data);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.body.data, TankEquipView.tank.engine.data, data, TankEquipView.tank.radio.data, TankEquipView.tank.track.data, TankEquipView.tank.turret.data);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(data);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.defaultBody.data, TankEquipView.tank.defaultEngine.data, data, TankEquipView.tank.defaultRadio.data, TankEquipView.tank.defaultTrack.data, TankEquipView.tank.defaultTurret.data);
                }
                break;
            // The candidate turret enters the defense and mobility calls. Fire power and hide are
            // read from the whole tank.
            case EquipType.Turret:
                PlayerTankEquipTurret turret = DataWrapper.Player.instance.FindTurret(id);
                TankComponentTurret updata = TankComponentTurret.Get((uint)id);
                RefreshTurret(TankEquipView.tank.have ?TankEquipView.tank.turret.data :TankEquipView.tank.defaultTurret.data, turret, updata);
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank.body.data, updata);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.body.data, TankEquipView.tank.engine.data, TankEquipView.tank.gun.data, TankEquipView.tank.radio.data, TankEquipView.tank.track.data, updata);
                    yinbiValueUp= TankStatistic.GetHideStrength(TankEquipView.tank);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank.defaultBody.data, updata);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.defaultBody.data, TankEquipView.tank.defaultEngine.data, TankEquipView.tank.defaultGun.data, TankEquipView.tank.defaultRadio.data, TankEquipView.tank.defaultTrack.data, updata);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                }
                break;
            // The candidate radio is substituted only in the mobility call; the other three
            // strengths come from the whole tank.
            case EquipType.Radio:
                PlayerTankEquipRadio radio = DataWrapper.Player.instance.FindRadio(id);
                TankComponentRadio data1 = TankComponentRadio.Get((uint)id);
                RefreshRadio(TankEquipView.tank.have ?TankEquipView.tank.radio.data :TankEquipView.tank.defaultRadio.data, radio, data1);
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.body.data, TankEquipView.tank.engine.data, TankEquipView.tank.gun.data, data1, TankEquipView.tank.track.data, TankEquipView.tank.turret.data);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.defaultBody.data, TankEquipView.tank.defaultEngine.data, TankEquipView.tank.defaultGun.data, data1, TankEquipView.tank.defaultTrack.data, TankEquipView.tank.defaultTurret.data);

                }
                break;
            // The candidate engine is substituted only in the mobility call, in the second
            // parameter position.
            case EquipType.Engine:
                PlayerTankEquipEngine engine = DataWrapper.Player.instance.FindEngine(id);
                TankComponentEngine data2 = TankComponentEngine.Get((uint)id);
                RefreshEngine(TankEquipView.tank.have? TankEquipView.tank.engine.data: TankEquipView.tank.defaultEngine.data, engine, data2);
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.body.data, data2, TankEquipView.tank.gun.data, TankEquipView.tank.radio.data, TankEquipView.tank.track.data, TankEquipView.tank.turret.data);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.defaultBody.data, data2, TankEquipView.tank.defaultGun.data, TankEquipView.tank.defaultRadio.data, TankEquipView.tank.defaultTrack.data, TankEquipView.tank.defaultTurret.data);
                }
                break;
            // The candidate track is substituted only in the mobility call, in the fifth parameter
            // position.
            case EquipType.Track:
                PlayerTankEquipTrack track = DataWrapper.Player.instance.FindTrack(id);
                TankComponentTrack data3 = TankComponentTrack.Get((uint)id);
                RefreshTrack(TankEquipView.tank.have ? TankEquipView.tank.track.data : TankEquipView.tank.defaultTrack.data, track, data3);
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.body.data, TankEquipView.tank.engine.data, TankEquipView.tank.gun.data, TankEquipView.tank.radio.data, data3, TankEquipView.tank.turret.data);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(TankEquipView.tank);
                    yinbiValueUp = TankStatistic.GetHideStrength(TankEquipView.tank);
                    jidongValueUp = TankStatistic.GetMobilityStrength(TankEquipView.tank.defaultBody.data, TankEquipView.tank.defaultEngine.data, TankEquipView.tank.defaultGun.data, TankEquipView.tank.defaultRadio.data, data3, TankEquipView.tank.defaultTurret.data);
                }
                break;
            // The candidate body enters defense (paired with the tank's turret), hide (the body on
            // its own) and mobility. Fire power is read from the whole tank.
            case EquipType.Body:
                PlayerTankEquipBody body = DataWrapper.Player.instance.FindBody(id);
                TankComponentBody data4 = TankComponentBody.Get((uint)id);
                RefreshBody(TankEquipView.tank.have ? TankEquipView.tank.body.data : TankEquipView.tank.defaultBody.data, body, data4);
                if (TankEquipView.tank.have)
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(data4, TankEquipView.tank.turret.data);
                    yinbiValueUp = TankStatistic.GetHideStrength(data4);
                    jidongValueUp = TankStatistic.GetMobilityStrength(data4, TankEquipView.tank.engine.data, TankEquipView.tank.gun.data, TankEquipView.tank.radio.data, TankEquipView.tank.track.data, TankEquipView.tank.turret.data);
                }
                else
                {
                    huoliValueUp = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
                    fanghuValueUp = TankStatistic.GetDefenseStrength(data4, TankEquipView.tank.defaultTurret.data);
                    yinbiValueUp = TankStatistic.GetHideStrength(data4);
                    jidongValueUp = TankStatistic.GetMobilityStrength(data4, TankEquipView.tank.defaultEngine.data, TankEquipView.tank.defaultGun.data, TankEquipView.tank.defaultRadio.data, TankEquipView.tank.defaultTrack.data, TankEquipView.tank.defaultTurret.data);
                }
                break;
        }
        // The current strengths are recomputed after every refresh, so both bar sets move toward
        // fresh targets together.
        RefreshBar();
    }
    /// <summary>
    /// Requests that component id be fitted into slot type on the current tank. The slot is sent as
    /// the EquipType's integer value, so reordering that enum changes what is sent.
    /// </summary>
    private void SendChangeTankEquip()
    {
        TankComponentEquipReq req = new TankComponentEquipReq();
        req.id = id;
        req.pos = (int)type;
        req.tankid = TankEquipView.tank.id;
        Common.SendNewProto(req, true);
    }
    /// <summary>
    /// Engine view. Power is scaled by 0.01 for display, so a stored 45000 shows as 450. Row values
    /// come from data (the current part), and comparison values come from updata (the candidate).
    /// </summary>
    public void RefreshEngine(TankComponentEngine data, PlayerTankEquipEngine engine, TankComponentEngine updata)
    {
        bool have = engine != null;
        float[] datas = new float[] { data.Power * 0.01f, data.Strength, data.Weight };
        float[] dataups = null;
        if (updata != null)
        {
            dataups = new float[] { updata.Power * 0.01f, updata.Strength, updata.Weight }; ;
        }
        Refresh(EquipType.Engine, grid, engine_keys, datas, dataups);

        // Price, dev cost and name always come from the candidate, since that is the component
        // being considered.
        money.text = updata.Price.ToString();
        point.text = updata.Dev.ToString();
        tankEquipName.text = Common.Localized("引擎") + "  " + updata.Name;
        // Green when the coin balance covers the price, red otherwise. For example, 1000 coins
        // against a price of 1200 shows red.
        if (Player.instance.coinNew >= updata.Price)
        {
            money.color = Color.green;
        }
        else
        {
            money.color = Color.red;
        }
        // The dev exp check pools this tank's DevExp with the player's globalexp. For example, 300
        // + 900 = 1200 meets a Dev of 1200 exactly, so the label turns green.
        if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp >= updata.Dev)
        {
            point.color = Color.green;
        }
        else
        {
            point.color = Color.red;
        }
        // The engine counts as equipped only when it is owned and the tank detail's EngineID
        // equals the owned record's id.
        bool equiped = false;
        if (have)
        {
            equiped = TankEquipView.tank.detail.EngineID == engine.id;
        }
        RefreshButtons(have, equiped);
    }
    /// <summary>
    /// First hides all four action widgets so nothing from the previous selection stays visible,
    /// then turns on only those that fit the owned and equipped state.
    /// </summary>
    public void RefreshButtons(bool have, bool equiped)
    {
        button.gameObject.SetActive(false);
        jinbi.gameObject.SetActive(false);
        exp.gameObject.SetActive(false);
        hasEquip.SetActive(false);
        // Owned and not a body: shows either the equipped marker or the equip button. An owned
        // body turns nothing back on, so all four widgets stay hidden.
        if (have)
        {
            if (type != EquipType.Body)
            {
                if (equiped)
                {
                    hasEquip.SetActive(true);
                }
                else
                {
                    button.gameObject.SetActive(true);
                    // The click handler is assigned rather than added, so moving between OnEquip
                    // and OnYanFa replaces the old handler instead of stacking a second one.
                    UIEventListener.Get(button.gameObject).onClick = OnEquip;
                    button.GetComponentInChildren<UILabel>().text =Common.Localized("装配");
                }
            }
        }
        else
        {
            // Not owned: the button becomes the develop action handled by OnYanFa, and jinbi is
            // shown alongside it.
            UIEventListener.Get(button.gameObject).onClick = OnYanFa;
            button.GetComponentInChildren<UILabel>().text = Common.Localized("研发");
            button.gameObject.SetActive(true);
            jinbi.gameObject.SetActive(true);
            // For a body on a gold tank, or on a tank listed in UnLockTankHandler.unLockTankID,
            // exp is hidden and the button gets another localized label. Every other not-owned
            // case shows exp.
            if (type == EquipType.Body)
            {
                if (TankEquipView.tank.isGoldTank() || UnLockTankHandler.unLockTankID.Contains(TankEquipView.tank.data.ID))
                {
                    exp.gameObject.SetActive(false);
                    button.GetComponentInChildren<UILabel>().text =Common.Localized("购买");
                }
                else
                    exp.gameObject.SetActive(true);
            }
            else
                exp.gameObject.SetActive(true);

        }
        
    }
    /// <summary>
    /// Equip click. If the player does not own the tank, control goes to
    /// TankEquipDevSell.gotoDevSell and no request is sent.
    /// </summary>
    void OnEquip(GameObject go)
    {
        if (!TankEquipView.tank.have)
        {
            TankEquipDevSell.gotoDevSell();
            return;
        }
        SendChangeTankEquip();
        AudioController.Play("ui_occupy");
    }
    /// <summary>
    /// Gun view, with two row layouts chosen by the current gun's LoadBulletNum. A nonzero value
    /// selects the clip layout with eight fixed rows, and zero selects a six-row layout built
    /// around Rateire. The candidate's values are always mapped into the current gun's layout, so
    /// keys, all and alldatas stay parallel.
    /// </summary>
    public void RefreshGun(TankComponentGun data, PlayerTankEquipGun gun, TankComponentGun updata)
    {
        bool have = gun != null;
        if (data.LoadBulletNum != 0)
        {
            // Three '|'-separated lists that run in parallel by index. Penetrate and Attack need
            // at least as many entries as ApplyBulletType, or indexing into key1 and key2 goes out
            // of range.
            string[] applyBulletType = data.ApplyBulletType.Split('|');
            string[] key1 = data.Penetrate.Split('|');
            string[] key2 = data.Attack.Split('|');

            List<string> keys = new List<string>();
            List<float> all = new List<float>();
            List<float> alldatas = null;
            // Produces two rows per bullet type. For example, ApplyBulletType "AP|HE" with
            // Penetrate "120|30" and Attack "200|300" gives the rows AP 120, AP 200, HE 30, HE
            // 300.
            for (int i = 0; i < applyBulletType.Length; i++)
            {
                string t = applyBulletType[i];
                keys.Add(t + " " + Common.Localized("炮弹穿透"));
                keys.Add(t + " " + Common.Localized("炮弹伤害"));
                all.Add(float.Parse(key1[i]));
                all.Add(float.Parse(key2[i]));
            }
            // Eight labels, paired in order with the eight values in o below.
            string[] other = new string[]{
            Common.Localized("口径(mm)"),
            Common.Localized("弹夹中的炮弹数量"),
            Common.Localized("单发装填时间(秒)"),
            
            Common.Localized("总装填时间(秒)"),
            Common.Localized("百米内射击精度"),
            Common.Localized("瞄准时间(秒)"),
            Common.Localized("强度"),
            Common.Localized("重量(kg)")};
            keys.AddRange(other);
            // Caliber is divided by 10, so 850 shows as 85. LoadBulletCD and LoadBulletSpeed are
            // divided by 1000, so 2500 shows as 2.5. AimTime is divided by 100, so 230 shows as
            // 2.3.
            float[] o = new float[]{
            data.Caliber/10f,
            data.LoadBulletNum,
            data.LoadBulletCD / 1000f,
            data.LoadBulletSpeed / 1000f,
            data.OneHundredAccuracy,
            data.AimTime/100f,
            data.Strength,
            
            data.Weight
            };
            all.AddRange(o);
            float[] updatas = null;
            if (updata != null)
            {
                alldatas = new List<float>();
                // Same scaling and order as o, so each candidate value lands in the same row as
                // the matching current value.
                updatas = new float[]{
            updata.Caliber/10f,
             updata.LoadBulletNum,
            updata.LoadBulletCD / 1000f,
              updata.LoadBulletSpeed / 1000f,
            updata.OneHundredAccuracy,
            updata.AimTime/100f,
            updata.Strength,
            
            updata.Weight };

                string[] key11 = updata.Penetrate.Split('|');
                string[] key21 = updata.Attack.Split('|');
                string[] applyBulletType1 = updata.ApplyBulletType.Split('|');
                // Loops over the current gun's bullet types, not the candidate's, so the bullet
                // rows keep the labels already in keys. A type the candidate lacks gets 0 for both
                // rows. For example, current "AP|HE" against candidate "HE|HEAT" gives AP 0, 0 and
                // HE taken from the candidate's index 0.
                for (int i = 0; i < applyBulletType.Length; i++)
                {
                    int index = -1;
                    for (int j = 0; j < applyBulletType1.Length; j++)
                    {
                        if (applyBulletType1[j] == applyBulletType[i])
                        {
                            index = j;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        alldatas.Add(float.Parse(key11[index]));
                        alldatas.Add(float.Parse(key21[index]));
                    }
                    else
                    {
                        alldatas.Add(0);
                        alldatas.Add(0);
                    }
                }
                // The fixed stats go after the bullet pairs, in the same order they were added to
                // all.
                alldatas.AddRange(updatas);
            }
            Refresh(EquipType.Gun, grid, keys.ToArray(), all.ToArray(), alldatas.ToArray());
        }
        else
        {
            // Layout for a current gun with LoadBulletNum 0. Its bullet rows are built exactly as
            // in the branch above.
            string[] applyBulletType = data.ApplyBulletType.Split('|');
            string[] key1 = data.Penetrate.Split('|');
            string[] key2 = data.Attack.Split('|');

            List<string> keys = new List<string>();
            List<float> all = new List<float>();
            List<float> alldatas = null;
            for (int i = 0; i < applyBulletType.Length; i++)
            {
                string t = applyBulletType[i];
                keys.Add(t + " " + Common.Localized("炮弹穿透"));
                keys.Add(t + " " + Common.Localized("炮弹伤害"));
                all.Add(float.Parse(key1[i]));
                all.Add(float.Parse(key2[i]));
            }
            string[] other = new string[]{
            Common.Localized("口径(mm)"),
            Common.Localized("每分钟射速"),
            Common.Localized("百米内射击精度"),
            
            Common.Localized("瞄准时间(秒)"),
            Common.Localized("强度"),
            Common.Localized("重量(kg)")};
            keys.AddRange(other);
            // Rateire is divided by 100, so a stored 1200 shows as 12. This array has six values
            // to match the six labels in other.
            float[] o = new float[]{
            data.Caliber/10f,
            data.Rateire/100f,
            data.OneHundredAccuracy,
            data.AimTime/100f,
            data.Strength,
            
            data.Weight
            };
            all.AddRange(o);
            float[] updatas = null;
            if (updata != null)
            {
                alldatas = new List<float>();
                updatas = new float[]{
            updata.Caliber/10f,
            updata.Rateire/100f,
            updata.OneHundredAccuracy,
            updata.AimTime/100f,
            updata.Strength,
            
            updata.Weight };

                string[] applyBulletType1 = updata.ApplyBulletType.Split('|');
                string[] key11 = updata.Penetrate.Split('|');
                string[] key21 = updata.Attack.Split('|');
                
                // Same matching by bullet type name as in the first layout: missing types
                // contribute 0 and 0.
                for (int i = 0; i < applyBulletType.Length; i++)
                {
                    int index = -1;
                    for (int j = 0; j < applyBulletType1.Length; j++)
                    {
                        if (applyBulletType1[j] == applyBulletType[i])
                        {
                            index = j;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        alldatas.Add(float.Parse(key11[index]));
                        alldatas.Add(float.Parse(key21[index]));
                    }
                    else
                    {
                        alldatas.Add(0);
                        alldatas.Add(0);
                    }
                }
                alldatas.AddRange(updatas);
            }
            Refresh(EquipType.Gun, grid, keys.ToArray(), all.ToArray(), alldatas.ToArray());
        }
        // Price, dev cost and the green/red checks come from the candidate, with the same rules as
        // the other component views.
        money.text = updata.Price.ToString();
        point.text = updata.Dev.ToString();
        if (Player.instance.coinNew >= updata.Price)
        {
            money.color = Color.green;
        }
        else
        {
            money.color = Color.red;
        }
        if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp >= updata.Dev)
        {
            point.color = Color.green;
        }
        else
        {
            point.color = Color.red;
        }
        tankEquipName.text = Common.Localized("主炮") + "  " + updata.Name;
        bool equiped = false;
        if (have)
        {
            // The gun counts as equipped only when it is owned and the tank detail's GunID equals
            // the owned record's id.
            equiped = TankEquipView.tank.detail.GunID == gun.id;
        }
        RefreshButtons(have, equiped);
    }
    /// <summary>
    /// Radio view. RadioDistance and Weight are shown raw, with no scaling.
    /// </summary>
    public void RefreshRadio(TankComponentRadio data, PlayerTankEquipRadio radio, TankComponentRadio updata)
    {
        bool have = radio != null;
        float[] datas = new float[] { data.RadioDistance, data.Weight };
        float[] dataups = null;
        if (updata != null)
        {
            dataups = new float[] { updata.RadioDistance, updata.Weight };
        }
        Refresh(EquipType.Radio, grid, radio_keys, datas, dataups);
        money.text = updata.Price.ToString();
        point.text = updata.Dev.ToString();
        if (Player.instance.coinNew >= updata.Price)
        {
            money.color = Color.green;
        }
        else
        {
            money.color = Color.red;
        }
        if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp >= updata.Dev)
        {
            point.color = Color.green;
        }
        else
        {
            point.color = Color.red;
        }
        tankEquipName.text = Common.Localized("电台") + "  " + updata.Name;
        bool equiped = false;
        if (have)
        {
            equiped = TankEquipView.tank.detail.RadioID == radio.id;
        }
        RefreshButtons(have, equiped);
    }
    /// <summary>
    /// LoadBearing and WheelSpeed are cast to float before being divided by 100, so the fraction
    /// survives: 1550 shows as 15.5, not 15.
    /// </summary>
    public void RefreshTrack(TankComponentTrack data, PlayerTankEquipTrack track, TankComponentTrack updata)
    {
        bool have = track != null;
        float[] datas = new float[] { (float)data.LoadBearing / 100, (float)data.WheelSpeed / 100, data.Weight, data.Strenght };
        float[] dataups = null;
        if (updata != null)
        {
            dataups = new float[] { (float)updata.LoadBearing / 100, (float)updata.WheelSpeed / 100, updata.Weight, updata.Strenght };
        }
        Refresh(EquipType.Track, grid, track_keys, datas, dataups);
        money.text = updata.Price.ToString();
        point.text = updata.Dev.ToString();
        if (Player.instance.coinNew >= updata.Price)
        {
            money.color = Color.green;
        }
        else
        {
            money.color = Color.red;
        }
        if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp >= updata.Dev)
        {
            point.color = Color.green;
        }
        else
        {
            point.color = Color.red;
        }
        tankEquipName.text = Common.Localized("悬挂") + "  " + updata.Name;
        bool equiped = false;
        if (have)
        {
            equiped = TankEquipView.tank.detail.TrackID == track.id;
        }
        RefreshButtons(have, equiped);
    }
    public void RefreshTurret(TankComponentTurret data, PlayerTankEquipTurret turret, TankComponentTurret updata)
    {
        bool have = turret != null;
        // Armor is a '/'-separated string with at least three numbers. For example, "100/80/60"
        // yields 100, 80 and 60 for the first three rows.
        string[] values = data.Armor.Split('/');
        float[] datas = new float[] { float.Parse(values[0]), float.Parse(values[1]), float.Parse(values[2]), (float)data.TurretRotateSpeed / 100, data.View,
            data.Weight,data.Strength };

        float[] dataups = null;
        if (updata != null)
        {
            string[] values1 = updata.Armor.Split('/');
            dataups = new float[] { float.Parse(values1[0]), float.Parse(values1[1]), float.Parse(values1[2]), (float)updata.TurretRotateSpeed / 100, updata.View, 
                updata.Weight,updata.Strength  };
        }
        Refresh(EquipType.Turret, grid, turret_keys, datas, dataups);

        money.text = updata.Price.ToString();
        point.text = updata.Dev.ToString();
        if (Player.instance.coinNew >= updata.Price)
        {
            money.color = Color.green;
        }
        else
        {
            money.color = Color.red;
        }
        if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp >= updata.Dev)
        {
            point.color = Color.green;
        }
        else
        {
            point.color = Color.red;
        }
        tankEquipName.text = Common.Localized("炮塔") + "  " + updata.Name;
        // Viewing an owned turret clears the tank's enoughExpForTurret state every time, whether
        // or not that turret is fitted.
        if (have)
        {
            TankEquipView.tank.SetState(PlayerTank.State.enoughExpForTurret, false);
        }
        bool equiped = false;
        if (have)
        {
            equiped = (TankEquipView.tank.detail.TurretID == turret.id);
        }
        RefreshButtons(have, equiped);
    }
    /// <summary>
    /// Body view. Here have means the player owns a tank whose id equals data.ID. equiped is passed
    /// as false, so RefreshButtons never shows the equipped marker for a body.
    /// </summary>
    public void RefreshBody(TankComponentBody data, PlayerTankEquipBody body, TankComponentBody updata)
    {
        bool have = Player.instance.FindTank((int)data.ID) != null;
        // All thirteen fields are cast to float and divided by 100, so an Hp of 125000 shows as
        // 1250.
        float[] datas = new float[] { (float)data.TurretDownAngel / 100, (float)data.TurretUpAngel / 100, (float)data.Hp / 100, (float)data.Armor1 / 100, (float)data.Armor2 / 100,
               (float)data.Armor3 / 100, (float)data.ForwardSpeed / 100,(float) data.BackSpeed / 100,  (float)data.StaticHide / 100,(float)data.StaticFireHide / 100,
               (float)data.DynamicHide / 100,(float)data.DynamicFireHide / 100,(float)data.ClimbingAngle / 100 
        };
        float[] dataups = null;
        if (updata != null)
        {
            dataups = new float[] { (float)updata.TurretDownAngel / 100, (float)updata.TurretUpAngel / 100, (float)updata.Hp / 100, (float)updata.Armor1 / 100, (float)updata.Armor2 / 100, 
                (float)updata.Armor3 / 100, (float)updata.ForwardSpeed / 100, (float)updata.BackSpeed / 100, (float)updata.StaticHide / 100, (float)updata.StaticFireHide / 100, 
                (float)updata.DynamicHide / 100, (float)updata.DynamicFireHide / 100, (float)updata.ClimbingAngle / 100 };
        }
        // The grid, the price labels, the name and the buttons are updated only when grid is
        // assigned; otherwise the method changes nothing visible.
        if (grid != null)
        {
            Refresh(EquipType.Body, grid, body_keys, datas, dataups);

            // GType 1 tanks are priced in gold. The dev exp text is cleared, the tank's GoldPrice
            // is shown and checked against goldNew, the name is recoloured, and the money sprite
            // switches to "1".
            if (TankEquipView.tank.data.GType == 1)
            {
                point.text = string.Empty;
                money.text = TankEquipView.tank.data.GoldPrice.ToString();
                bool isok = Player.instance.goldNew >= TankEquipView.tank.data.GoldPrice ;
                money.color = isok ? Color.green : money.color = Color.red;
                // When the balance falls short, the balance minus the price is appended in
                // parentheses after the price.
                if (!isok)
                    money.text = money.text + " ("+((int) (Player.instance.goldNew - TankEquipView.tank.data.GoldPrice)).ToString()+")";
                tankEquipName.color = new Color(255, 220, 0);
                moneySprite.spriteName = "1";
            }
            else
            {
                // Other tanks use the candidate body's coin price. When coins fall short, the
                // balance minus the price is appended in parentheses.
                money.text = updata.Price.ToString();
                point.text = updata.Dev.ToString();
                bool isok = Player.instance.coinNew >= updata.Price ;
                money.color = isok ? Color.green : money.color = Color.red;
                if (!isok)
                    money.text = money.text + " (" + ((int)(Player.instance.coinNew - updata.Price)).ToString() + ")";

                // For a body, dev exp is taken from the tank that precedes this one in TankTree
                // (its FrontTankID), not from the current tank. If the player does not own that
                // tank, only globalexp counts.
                PlayerTank frontTank = Player.instance.FindTank((int)Table.TankTree.FindTreeByTank((uint)TankEquipView.tank.id).FrontTankID);
                int frontTankExp = 0;
                if (frontTank != null)
                {
                    frontTankExp = frontTank.detail.DevExp;
                }
                if (frontTankExp + Player.instance.globalexp >= updata.Dev)
                {
                    point.color = Color.green;
                }
                else
                {
                    // The exp deficit, available exp minus Dev, is appended after the dev cost in
                    // parentheses.
                    int noenoughExp = (int)(frontTankExp + Player.instance.globalexp - updata.Dev);
                    point.color = Color.red;
                    point.text += " (" + noenoughExp + ")";
                }
                tankEquipName.color = Color.white;
            }
            // The title comes from Table.Tank using updata.ID, which treats the body's ID as a
            // tank ID. It carries no component prefix, unlike the other views.
            tankEquipName.text = Table.Tank.Get(updata.ID).Name;
            bool equiped = false;
            RefreshButtons(have, equiped);
        }
    }
    /// <summary>
    /// Fills the stat grid. The row count comes from data.Length, so key, and dataup when it is
    /// given, need at least that many entries. Common.SmartGrid receives the template row, and the
    /// loop then reads child i for each row.
    /// </summary>
    private void Refresh(EquipType type, UIGrid grid, string[] key, float[] data, float[] dataup = null)
    {
        int op = data.Length;
        Common.SmartGrid(grid, op, item.gameObject);
        for (int i = 0; i < op; ++i)
        {
            // This local item hides the field of the same name: the field is the template, and
            // this is the row instance.
            TankEquipDetailItemView item = grid.transform.GetChild(i).GetComponent<TankEquipDetailItemView>();
            item.gameObject.SetActive(true);
            item.attr.text = key[i];
            item.num.text = data[i].ToString();
            // A null or empty dataup hides the arrow and the comparison number in every row.
            if (dataup != null && dataup.Length != 0)
            {
                item.numUpgrade.text = dataup[i].ToString();
                // Uses exact float equality. Matching values hide the arrow and the number, so
                // only rows that actually change show a comparison.
                if (data[i] == dataup[i])
                {
                    item.jiantou.gameObject.SetActive(false);
                    item.numUpgrade.gameObject.SetActive(false);
                }
                else
                {
                    item.numUpgrade.gameObject.SetActive(true);
                    item.jiantou.gameObject.SetActive(true);
                    // A positive v means the candidate is smaller, which is shown as down in red.
                    // For example, current 450 against candidate 500 gives v = -50, which is shown
                    // as up in green.
                    float v = data[i] - dataup[i];
                    // For guns the sign is flipped on the rows labelled like OneHundredAccuracy
                    // and AimTime in RefreshGun, so a smaller candidate counts as better there.
                    // For example, aim time 2.5 against 2.0 gives v = 0.5, flipped to -0.5, which
                    // is shown as up in green. The match is by localized label text.
                    if (type == EquipType.Gun)
                    {
                        if (key[i] == Common.Localized("百米内射击精度") || key[i] == Common.Localized("瞄准时间(秒)"))
                        {
                            v = -v;
                        }
                    }
                    if (v > 0)
                    {
                        item.jiantou.GetComponent<UISprite>().spriteName = down;
                        item.numUpgrade.color = Color.red;
                    }
                    else
                    {
                        item.jiantou.GetComponent<UISprite>().spriteName = up;
                        item.numUpgrade.color = Color.green;
                    }
                }
            }
            else
            {
                item.numUpgrade.gameObject.SetActive(false);
                item.jiantou.gameObject.SetActive(false);
            }
        }
        // Repositions the grid and resets the scroll view after the rows are filled, so the layout
        // and the scroll start match the new row count.
        grid.Reposition();
        scrollview.ResetPosition();
    }
    /// <summary>
    /// Upgrade handler. For each type it checks coins first and then dev exp, shows a message box
    /// and stops at the first shortfall; if both fall short, only the money message appears.
    /// Otherwise it sends TankComponentUpgradeReq.
    /// </summary>
    void OnStrengthen(GameObject go)
    {
        switch (type)
        {
            case EquipType.Gun:
                TankComponentGun gun = TankComponentGun.Get((uint)id);
                if (Player.instance.coinNew < gun.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < gun.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Turret:
                TankComponentTurret turret = TankComponentTurret.Get((uint)id);
                if (Player.instance.coinNew < turret.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < turret.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Radio:
                TankComponentRadio radio = TankComponentRadio.Get((uint)id);
                if (Player.instance.coinNew < radio.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < radio.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Engine:
                TankComponentEngine engine = TankComponentEngine.Get((uint)id);
                if (Player.instance.coinNew < engine.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < engine.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Track:
                TankComponentTrack track = TankComponentTrack.Get((uint)id);
                if (Player.instance.coinNew < track.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < track.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Body:
                TankComponentBody body = TankComponentBody.Get((uint)id);
                if (Player.instance.coinNew < body.Price)
                {
                    UIMessageBox.Show(Common.Localized("金钱不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < body.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
        }
        // A type outside the six cases skips every check and goes straight to the request. Unlike
        // the equip and develop requests, this one carries no tankid.
        TankComponentUpgradeReq req = new TankComponentUpgradeReq();
        req.id = id;
        req.pos = (int)type;
        Common.SendNewProto(req, true);
    }
    /// <summary>
    /// Develop click. If the player does not own the tank, control goes to
    /// TankEquipDevSell.gotoDevSell. Otherwise only dev exp is checked here, and the coin price is
    /// passed on to UIAlert.UseCoin.
    /// </summary>
    void OnYanFa(GameObject go)
    {
        if (!TankEquipView.tank.have)
        {
            TankEquipDevSell.gotoDevSell();
            return;
        }
        // price stays 0 when type matches none of the cases.
        uint price = 0;
        switch (type)
        {
            case EquipType.Gun:
                TankComponentGun gun = TankComponentGun.Get((uint)id);
                price = gun.Price;
                // The exp check pools the tank's DevExp with globalexp, the same rule the labels
                // use, so a red dev label means this click shows the message.
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < gun.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Turret:
                TankComponentTurret turret = TankComponentTurret.Get((uint)id);
                price = turret.Price;
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < turret.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Radio:
                TankComponentRadio radio = TankComponentRadio.Get((uint)id);
                price = radio.Price;
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < radio.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Engine:
                TankComponentEngine engine = TankComponentEngine.Get((uint)id);
                price = engine.Price;
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < engine.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Track:
                TankComponentTrack track = TankComponentTrack.Get((uint)id);
                price = track.Price;
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < track.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
            case EquipType.Body:
                TankComponentBody body = TankComponentBody.Get((uint)id);
                price = body.Price;
                if (TankEquipView.tank.detail.DevExp + Player.instance.globalexp < body.Dev)
                {
                    UIMessageBox.Show(Common.Localized("坦克研发经验不足"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                    return;
                }
                break;
        }
        // The develop request is sent only from the callback passed to UIAlert.UseCoin. The lambda
        // reads the id and type fields when it runs, so a Refresh that happens before the callback
        // fires changes what is sent.
        UIAlert.UseCoin(price, () =>
        {
            TankComponentDevReq req = new TankComponentDevReq();
            req.id = id;
            req.pos = (int) type;
            req.tankid = TankEquipView.tank.id;
            Common.SendNewProto(req, true);
            AudioController.Play("ui_unlock");
        }, null
       );
    }

    /// <summary>
    /// Eases every bar toward its target. k is 5 when targetFrameRate is 60 and 10 otherwise. For
    /// example, with fixedDeltaTime 0.02 and k 10, t is 0.2, so a bar at 0 heading for 1 reads 0.2,
    /// then 0.36, then 0.488. Mathf.Lerp clamps t to the range 0 to 1.
    /// </summary>
    void Update()
    {
        float k = 10f;
        if (Application.targetFrameRate == 60)
            k = 5f;
        huoBarUp.value = Mathf.Lerp(huoBarUp.value, huoliValueUp, Time.fixedDeltaTime * k);
        fanghuBarUp.value = Mathf.Lerp(fanghuBarUp.value, fanghuValueUp, Time.fixedDeltaTime * k);
        jidongBarUp.value = Mathf.Lerp(jidongBarUp.value, jidongValueUp, Time.fixedDeltaTime * k);
        yinbiBarUp.value = Mathf.Lerp(yinbiBarUp.value, yinbiValueUp, Time.fixedDeltaTime * k);


        huoBar.value = Mathf.Lerp(huoBar.value, huoliValue, Time.fixedDeltaTime * k);
        fanghuBar.value = Mathf.Lerp(fanghuBar.value, fanghuValue, Time.fixedDeltaTime * k);
        jidongBar.value = Mathf.Lerp(jidongBar.value, jidongValue, Time.fixedDeltaTime * k);
        yinbiBar.value = Mathf.Lerp(yinbiBar.value, yinbiValue, Time.fixedDeltaTime * k);
        // Depth order is decided from the target values, not the values currently displayed, so
        // the front bar switches as soon as the targets change.
        SwapDepth(huoBar, huoBarUp, huoliValue, huoliValueUp);
        SwapDepth(fanghuBar, fanghuBarUp, fanghuValue, fanghuValueUp);
        SwapDepth(jidongBar, jidongBarUp, jidongValue, jidongValueUp);
        SwapDepth(yinbiBar, yinbiBarUp, yinbiValue, yinbiValueUp);
    }

    /// <summary>
    /// NGUI draws a higher depth on top. The bar with the smaller target gets depth 2, so it stays
    /// visible in front of the longer one. When the targets are equal, bar1 is drawn on top.
    /// </summary>
    void SwapDepth(UIProgressBar bar1, UIProgressBar bar2, float value1, float value2)
    {
        if (value1 > value2)
        {
            bar1.foregroundWidget.depth = 1;
            bar2.foregroundWidget.depth = 2;
        }
        else
        {
            bar1.foregroundWidget.depth = 2;
            bar2.foregroundWidget.depth = 1;
        }
    }

    /// <summary>
    /// The current strengths use the single-argument overloads that take the whole tank. Refresh
    /// calls this after setting the Up values, so both targets are updated in the same refresh.
    /// </summary>
    void RefreshBar()
    {
        huoliValue = TankStatistic.GetFirePowerStrength(TankEquipView.tank);
        fanghuValue = TankStatistic.GetDefenseStrength(TankEquipView.tank);
        jidongValue = TankStatistic.GetMobilityStrength(TankEquipView.tank);
        yinbiValue = TankStatistic.GetHideStrength(TankEquipView.tank);
    }
}
