using UnityEngine;
using DortaLix;
using DataWrapper;

/// <summary>
/// The module page of the tank detail: one slot per module (gun, turret, radio, engine, track,
/// hull); a slot shows its module in the TankEquipDetailView, compared with what is fitted. tank is
/// the tank shown, owned or not (TankEquipDevSell sets it); for a tank the player lacks, the
/// default modules stand in for the fitted ones.
/// </summary>
public class TankEquipView : MonoBehaviour
{
    public static PlayerTank tank;

    public TankEquipDetailView detail;
    public GameObject gun;
    public GameObject turret;
    public GameObject radio;
    public GameObject engine;
    public GameObject track;
    public GameObject body;

    EquipType current = EquipType.Gun;

    void Awake()
    {
        UIEventListener.Get(gun).onClick = OnClickSlot;
        UIEventListener.Get(turret).onClick = OnClickSlot;
        UIEventListener.Get(radio).onClick = OnClickSlot;
        UIEventListener.Get(engine).onClick = OnClickSlot;
        UIEventListener.Get(track).onClick = OnClickSlot;
        UIEventListener.Get(body).onClick = OnClickSlot;
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.TankComponentDev, OnModuleChange);
        Singleton<EventManager>.Instance.Reg(GameEventType.TankComponentUpgrade, OnModuleChange);
        Singleton<EventManager>.Instance.Reg(GameEventType.TankComponentEquip, OnModuleChange);
        Refresh();
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankComponentDev, OnModuleChange);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankComponentUpgrade, OnModuleChange);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankComponentEquip, OnModuleChange);
    }

    /// <summary>
    /// Shows the chosen slot's module again, e.g. after the shown tank changed.
    /// </summary>
    public void Refresh()
    {
        if (tank != null)
        {
            Show(current);
        }
    }

    /// <summary>
    /// A module researched, upgraded or fitted changes what the detail offers.
    /// </summary>
    void OnModuleChange(GameEventType type, object[] args)
    {
        Refresh();
    }

    void OnClickSlot(GameObject go)
    {
        if (go == gun) Show(EquipType.Gun);
        else if (go == turret) Show(EquipType.Turret);
        else if (go == radio) Show(EquipType.Radio);
        else if (go == engine) Show(EquipType.Engine);
        else if (go == track) Show(EquipType.Track);
        else if (go == body) Show(EquipType.Body);
    }

    void Show(EquipType type)
    {
        current = type;
        detail.Refresh(type, NextModule(type));
    }

    /// <summary>
    /// The module a slot offers: the one after the fitted one in the tank's list for that slot
    /// (the next to research or fit), or the fitted one when it is the last. A tank the player
    /// lacks counts its first (default) module as fitted. Example: guns "101|102|103" with 102
    /// fitted offer 103.
    /// </summary>
    static int NextModule(EquipType type)
    {
        Table.Tank data = tank.data;
        string list;
        int fitted;
        switch (type)
        {
            case EquipType.Gun: list = data.GunID; fitted = tank.detail.GunID; break;
            case EquipType.Turret: list = data.TurretID; fitted = tank.detail.TurretID; break;
            case EquipType.Radio: list = data.RadioID; fitted = tank.detail.RadioID; break;
            case EquipType.Engine: list = data.EngineID; fitted = tank.detail.EngineID; break;
            case EquipType.Track: list = data.TrackID; fitted = tank.detail.TrackID; break;
            default: return (int)data.BodyID;
        }

        string[] ids = list.Split('|');
        int index = tank.have ? System.Array.IndexOf(ids, fitted.ToString()) : 0;
        if (index < 0)
        {
            return fitted;
        }
        return int.Parse(ids[index + 1 < ids.Length ? index + 1 : index]);
    }
}
