using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a tank driven by another client along the poses the battle server relays
/// (BattlePositionSyncRsp, sent by that client's SendPosSync every 0.08 s): the hull glides to each
/// new pose over one send interval, then keeps going at the reported speed for a short while until
/// the next pose comes; the turret and gun turn to their reported angles. A pose far from the shown
/// one (a respawn) is jumped to. Only enabled components take poses.
/// </summary>
public class TankNetPosSync : MonoBehaviour, INetObject
{
    // The interval at which SendPosSync sends.
    private const float SEND_INTERVAL = 0.08f;
    // How long the tank goes on moving by its speed when no pose comes.
    private const float MAX_EXTRAPOLATION = 0.25f;
    // A pose further than this is jumped to.
    private const float SNAP_DISTANCE = 20f;

    protected static List<TankNetPosSync> syncs = new List<TankNetPosSync>();

    protected TankBase tank;
    protected bool moving;
    protected Vector3 fromPos;
    protected Vector3 toPos;
    protected float posStart;
    protected float posTime;
    protected Quaternion fromRot;
    protected Quaternion toRot;
    protected float rotStart;
    protected float rotTime;
    protected bool hasTurret;
    protected float turretY;
    protected float gunX;
    // Metres per second, negative when reversing.
    protected float speed;

    /// <summary>
    /// The tank script is added after this one (TankFactory, TankAIOnline.AddShadowPlayer), so it is
    /// looked up at Start.
    /// </summary>
    void Start()
    {
        tank = GetComponent<TankBase>();
    }

    void OnEnable()
    {
        if (syncs.Count == 0)
        {
            Message.Proto.delegate_BattlePositionSyncRsp += OnRecvPositionSync;
        }
        syncs.Add(this);
        moving = false;
    }

    void OnDisable()
    {
        syncs.Remove(this);
        if (syncs.Count == 0)
        {
            Message.Proto.delegate_BattlePositionSyncRsp -= OnRecvPositionSync;
        }
    }

    protected static void OnRecvPositionSync(Message.BattlePositionSyncRsp p)
    {
        for (int i = 0; i < syncs.Count; i++)
        {
            TankNetPosSync sync = syncs[i];
            if (sync != null && sync.tank != null && sync.tank.GetPlayerID() == (uint)p.uid)
            {
                sync.Apply(p.posInfo);
            }
        }
    }

    /// <summary>
    /// Takes one relayed pose (fixed point values, see Common.PVP_ConvertFloat).
    /// </summary>
    public void Apply(Struct.PlayerPositionSyncInfo info)
    {
        Vector3 pos = new Vector3(Common.PVP_ConvertFloat(info.bodyPosX), Common.PVP_ConvertFloat(info.bodyPosY), Common.PVP_ConvertFloat(info.bodyPosZ));
        Vector3 rot = new Vector3(Common.PVP_ConvertFloat(info.bodyRotX), Common.PVP_ConvertFloat(info.bodyRotY), Common.PVP_ConvertFloat(info.bodyRotZ));
        speed = Common.PVP_ConvertFloat(info.speed) * (info.isReverse ? -1f : 1f);
        turretY = Common.PVP_ConvertFloat(info.turretY);
        gunX = Common.PVP_ConvertFloat(info.gunX);
        hasTurret = true;
        if (Vector3.Distance(transform.position, pos) > SNAP_DISTANCE)
        {
            SetPos(pos);
        }
        else
        {
            UpdatePos(pos, SEND_INTERVAL);
        }
        UpdateRot(rot, SEND_INTERVAL);
        if (tank != null && tank.motor != null)
        {
            tank.motor.reverse = info.isReverse;
        }
        TankAnimation anim = GetComponent<TankAnimation>();
        if (anim != null)
        {
            anim.reverseDir = info.isReverse ? -1f : 1f;
        }
    }

    /// <summary>
    /// Glides from the shown position to pos in t seconds.
    /// </summary>
    public void UpdatePos(Vector3 pos, float t)
    {
        fromPos = transform.position;
        toPos = pos;
        posStart = Time.time;
        posTime = t;
        moving = true;
    }

    /// <summary>
    /// Turns from the shown rotation to the Euler angles rot in t seconds.
    /// </summary>
    public void UpdateRot(Vector3 rot, float t)
    {
        fromRot = transform.rotation;
        toRot = Quaternion.Euler(rot);
        rotStart = Time.time;
        rotTime = t;
        moving = true;
    }

    /// <summary>
    /// Puts the tank at pos at once.
    /// </summary>
    public void SetPos(Vector3 pos)
    {
        transform.position = pos;
        fromPos = pos;
        toPos = pos;
        posStart = Time.time;
        posTime = 0f;
        if (!moving)
        {
            fromRot = toRot = transform.rotation;
        }
        moving = true;
    }

    void Update()
    {
        if (!moving)
        {
            return;
        }
        float since = Time.time - posStart;
        if (posTime > 0f && since < posTime)
        {
            transform.position = Vector3.Lerp(fromPos, toPos, since / posTime);
        }
        else
        {
            // Past the pose: on along the hull's heading at the reported speed, for a short while.
            float ahead = Mathf.Min(since - posTime, MAX_EXTRAPOLATION);
            transform.position = toPos + toRot * Vector3.forward * speed * ahead;
        }
        float rotSince = Time.time - rotStart;
        transform.rotation = rotTime > 0f ? Quaternion.Slerp(fromRot, toRot, Mathf.Clamp01(rotSince / rotTime)) : toRot;
        if (tank != null && tank.motor != null)
        {
            tank.motor.currentSpeed = Mathf.Abs(speed);
        }
    }

    /// <summary>
    /// The turret and gun are set after the tank's own parts have moved this frame.
    /// </summary>
    void LateUpdate()
    {
        if (!hasTurret || tank == null)
        {
            return;
        }
        float k = Mathf.Clamp01(Time.deltaTime / SEND_INTERVAL);
        if (tank.dummy_paota != null)
        {
            Vector3 e = tank.dummy_paota.localEulerAngles;
            e.y = Mathf.LerpAngle(e.y, turretY, k);
            tank.dummy_paota.localEulerAngles = e;
        }
        if (tank.part_gun != null && tank.part_gun.GetTransform() != null)
        {
            Transform gun = tank.part_gun.GetTransform();
            Vector3 e = gun.localEulerAngles;
            e.x = Mathf.LerpAngle(e.x, gunX, k);
            gun.localEulerAngles = e;
        }
    }
}
