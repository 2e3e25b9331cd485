/*
 * Applies server responses about tank components to the client-side player data, then fires a game
 * event so that other code can react. OnRegister hooks three handlers onto Proto's response
 * delegates, and OnUnRegister removes the same three. Because += adds a new subscription each
 * time, the two calls should be paired. Each handler casts the response's pos to an EquipType and
 * picks one of six parts: development appends the new component to that part's list, upgrade
 * rewrites the level of the matching entries, and equip writes the new ID into the tank's detail.
 * A pos outside the six parts changes no data.
 */
using Message;
using DortaLix;

public class UserTankEquipHandle : NetInterface
{
    public void OnRegister()
    {
        Proto.delegate_TankComponentDevRsp += OnRecvTankComponentDev;
        Proto.delegate_TankComponentEquipRsp += OnRecvTankComponentEquip;
        Proto.delegate_TankComponentUpgradeRsp += OnRecvTankComponentUpgrade;
    }

    /// <summary>
    /// Every entry in the part's list with the response's id gets the new level, not only the
    /// first. When none matches, an error is logged, yet the TankComponentUpgrade event still fires
    /// with the part and the id. A pos outside the six parts fires nothing.
    /// </summary>
    void OnRecvTankComponentUpgrade(TankComponentUpgradeRsp p)
    {
        bool hasOne = false;
        DataWrapper.EquipType armType = (DataWrapper.EquipType)p.pos;
        switch (armType)
        {
            case DataWrapper.EquipType.Gun:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.GunIDS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Turret:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.TurretS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Radio:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.RadioIDS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Engine:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.EngineIDS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Track:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.TrackIDS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Body:
                foreach (Struct.IDLevel info in DataWrapper.Player.instance.tankInfos.BodyIDS)
                {
                    if (info.id == p.info.id)
                    {
                        info.Level = p.info.Level;
                        hasOne = true;
                    }
                }
                if (!hasOne)
                {
                    UnityEngine.Debug.LogError("errror not exsit!");
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentUpgrade, armType, p.info.id);
                break;
        }
    }

    /// <summary>
    /// Finds the tank by the response's tankid and sets that part's ID in its detail.
    /// TankComponentEquip fires after the switch, so it is raised for any pos, even one that
    /// matched no case.
    /// </summary>
    void OnRecvTankComponentEquip(TankComponentEquipRsp p)
    {
        DataWrapper.EquipType armType = (DataWrapper.EquipType)p.pos;
        DataWrapper.PlayerTank pt= DataWrapper.Player.instance.FindTank(p.tankid);
        
        switch (armType)
        {
            case DataWrapper.EquipType.Gun:
                pt.detail.GunID = p.id;
                // Equipping a gun empties the tank's bullet list and, if the bullet setting has an
                // entry for this tank, its nums as well, then fires BulletSetting.
                pt.detail.bullet.Clear();
                TankItemInfo info = DataWrapper.Player.instance.bulletSetting.FindInfo(p.tankid);
                if (info != null)
                {
                    DataWrapper.Player.instance.bulletSetting.infos[p.tankid].nums.Clear();
                }
                Singleton<EventManager>.Instance.FireEvent(GameEventType.BulletSetting);
                break;
            case DataWrapper.EquipType.Turret:
                pt.detail.TurretID = p.id;
                break;
            case DataWrapper.EquipType.Radio:
                pt.detail.RadioID = p.id;
                break;
            case DataWrapper.EquipType.Engine:
                pt.detail.EngineID = p.id;
                break;
            case DataWrapper.EquipType.Track:
                pt.detail.TrackID = p.id;
                break;
            case DataWrapper.EquipType.Body:
                pt.detail.BodyID = p.id;
                break;
        }
        Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentEquip, armType, p.id);
    }

    /// <summary>
    /// Appends the response's component to its part's list without checking for duplicates, so a
    /// repeated id gives two entries, and a later upgrade would update both. TankComponentDev fires
    /// only for the six known parts.
    /// </summary>
    void OnRecvTankComponentDev(TankComponentDevRsp p)
    {
        DataWrapper.EquipType armType = (DataWrapper.EquipType)p.pos;
        switch (armType)
        {
            case DataWrapper.EquipType.Gun:
                DataWrapper.Player.instance.tankInfos.GunIDS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Turret:
                DataWrapper.Player.instance.tankInfos.TurretS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Radio:
                DataWrapper.Player.instance.tankInfos.RadioIDS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Engine:
                DataWrapper.Player.instance.tankInfos.EngineIDS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Track:
                DataWrapper.Player.instance.tankInfos.TrackIDS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
            case DataWrapper.EquipType.Body:
                DataWrapper.Player.instance.tankInfos.BodyIDS.Add(p.info);
                Singleton<EventManager>.Instance.FireEvent(GameEventType.TankComponentDev, armType, p.info.id);
                break;
        }
    }

    /// <summary>
    /// Must remove exactly the handlers that OnRegister added, or the responses would keep reaching
    /// this object.
    /// </summary>
    public void OnUnRegister()
    {
        Proto.delegate_TankComponentDevRsp -= OnRecvTankComponentDev;
        Proto.delegate_TankComponentEquipRsp -= OnRecvTankComponentEquip;
        Proto.delegate_TankComponentUpgradeRsp -= OnRecvTankComponentUpgrade;
    }
}
