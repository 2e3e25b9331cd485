using UnityEngine;

/// <summary>
/// A shell (the "bullet" pool, Effect/new/Missile). It flies straight from where it was spawned to
/// the aim point at its speed, checking its path every frame against the attack layers (its own
/// tank excepted). What it strikes first ends the flight:
/// - a shell of a tank this client runs (the local player, or an AI run for the server) reports the
///   impact to the battle server (BattleAttackReq), which answers with the hit;
/// - in the first battle guide, which has no server, the guide's prepared answer for this shell
///   (BattleGuide.bulletsAttackInfs, "shooter_order") is completed with where it struck, shown to
///   the guide (Guide_AttackRes) and then handled as the server's answer (BattleAttackRsp).
/// The effects of a hit come with the server's answer. A shell reaching the aim point without striking anything just ends.
/// </summary>
public class TankBulletBase : MonoBehaviour
{
    // A tank as the struck object of an attack (BattleGuide.MakeBulletAttackRsp uses the same).
    protected const byte OBJECT_TANK = 100;

    protected int gunID;
    protected int bulletType;
    protected int bulletOrder;
    protected float speed;
    protected IAttackObject owner;
    protected TankBase ownerTank;
    protected Vector3 startPos;
    protected Vector3 endPos;
    protected Vector3 dir;
    protected bool flying;

    public void Init(int gunID, int type, int order, float spd, IAttackObject owner, Vector3 endPos)
    {
        this.gunID = gunID;
        this.bulletType = type;
        this.bulletOrder = order;
        this.speed = spd;
        this.owner = owner;
        this.ownerTank = owner as TankBase;
        this.startPos = transform.position;
        this.endPos = endPos;
        dir = (endPos - startPos).normalized;
        if (dir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(dir);
        }
        flying = true;
    }

    protected virtual void Update()
    {
        if (!flying)
        {
            return;
        }
        Vector3 pos = transform.position;
        float step = speed * Time.deltaTime;
        bool arrives = speed <= 0f || Vector3.Distance(pos, endPos) <= step;
        Vector3 next = arrives ? endPos : pos + dir * step;
        RaycastHit hit;
        if (FindHit(pos, next, out hit))
        {
            transform.position = hit.point;
            flying = false;
            OnStrike(hit);
            Finish();
            return;
        }
        transform.position = next;
        if (arrives)
        {
            flying = false;
            Finish();
        }
    }

    /// <summary>
    /// The first collider on the attack layers between from and to that is not part of the shooter.
    /// </summary>
    protected bool FindHit(Vector3 from, Vector3 to, out RaycastHit hit)
    {
        Vector3 start = from;
        for (int i = 0; i < 8; i++)
        {
            if (!Physics.Linecast(start, to, out hit, LevelManagerBase.attackLayer))
            {
                return false;
            }
            if (ownerTank == null || hit.transform.root != ownerTank.transform.root)
            {
                return true;
            }
            // Past the shooter's own collider, and on.
            start = hit.point + dir * 0.01f;
            if (Vector3.Dot(to - start, dir) <= 0f)
            {
                return false;
            }
        }
        hit = new RaycastHit();
        return false;
    }

    /// <summary>
    /// The shell struck hit.collider at hit.point.
    /// </summary>
    protected virtual void OnStrike(RaycastHit hit)
    {
        TankBase target = hit.transform.root.GetComponent<TankBase>();
        int hitArea = target != null ? TankNormalAttack.GetHitArea(hit) : 0;
        if (ownerTank == null)
        {
            return;
        }
        if (SysEnv.firstBattleGuide)
        {
            if (target != null)
            {
                AnswerInGuide(target, hit, hitArea);
            }
            return;
        }
        if (ownerTank.isPlayer || ownerTank.isAI)
        {
            Report(target, hit, hitArea);
        }
    }

    protected void Report(TankBase target, RaycastHit hit, int hitArea)
    {
        Message.BattleAttackReq req = new Message.BattleAttackReq();
        req.instanceID = (int)BattleServerInfoHandle.instanceID;
        req.aiID = ownerTank.isPlayer ? 0 : (int)ownerTank.GetPlayerID();
        req.bulletType = (byte)bulletType;
        req.bulletFlightDistance = Common.PVP_ConvertInt(Vector3.Distance(startPos, hit.point));
        req.bulletOrder = bulletOrder;
        // The angle between the shell's path and the struck surface, 90 for a square hit.
        req.angle = Common.PVP_ConvertInt(90f - Vector3.Angle(-dir, hit.normal));
        Vector3 point = hit.point;
        if (target != null)
        {
            req.targetID = (int)target.GetPlayerID();
            req.hitArea = (byte)hitArea;
            req.objectType = OBJECT_TANK;
            // The server takes a tank hit in the tank's own space.
            point = target.transform.InverseTransformPoint(hit.point);
        }
        else
        {
            req.objectType = (byte)(hit.collider.gameObject.tag == "Stone" ? EnumObjType.EOT_Stone : EnumObjType.EOT_Field);
        }
        req.x = Common.PVP_ConvertInt(point.x);
        req.y = Common.PVP_ConvertInt(point.y);
        req.z = Common.PVP_ConvertInt(point.z);
        Common.SendNewProto(req, true, false, 254u);
    }

    protected void AnswerInGuide(TankBase target, RaycastHit hit, int hitArea)
    {
        string key = ownerTank.GetPlayerID().ToString() + "_" + bulletOrder.ToString();
        Message.BattleAttackRsp rsp;
        if (!BattleGuide.bulletsAttackInfs.TryGetValue(key, out rsp))
        {
            return;
        }
        BattleGuide.bulletsAttackInfs.Remove(key);
        if (rsp.targetID != (int)target.GetPlayerID())
        {
            return;
        }
        rsp.bulletType = (byte)bulletType;
        rsp.hitArea = (byte)hitArea;
        Vector3 point = target.transform.InverseTransformPoint(hit.point);
        rsp.x = Common.PVP_ConvertInt(point.x);
        rsp.y = Common.PVP_ConvertInt(point.y);
        rsp.z = Common.PVP_ConvertInt(point.z);
        DortaLix.EventManager.Instance.FireEvent(GameEventType.Guide_AttackRes, rsp);
        if (Message.Proto.delegate_BattleAttackRsp != null)
        {
            Message.Proto.delegate_BattleAttackRsp(rsp);
        }
    }

    /// <summary>
    /// The flight is over: the shell is hidden until its pool takes it back.
    /// </summary>
    protected virtual void Finish()
    {
        gameObject.SetActive(false);
    }
}
