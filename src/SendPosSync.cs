/*
 * Once the battle has started, reports this tank's position, body rotation, turret and gun angles,
 * speed and reverse state to the battle server. Update allows one attempt every 0.08 s, and
 * SendPos sends only when the position, forward direction or turret yaw changed since the last
 * check. One request object is reused and overwritten for every send.
 */
using UnityEngine;

public class SendPosSync : MonoBehaviour
{
    protected float lastPaota = 0;
    protected Vector3 lastPos = Vector3.zero;
    protected Vector3 lastDir = Vector3.zero;
    protected TankBase tank;
    protected TankPart_Motor motor;

    protected float nextSendTime = 0;

    Message.BattlePositionSyncReq req = new Message.BattlePositionSyncReq();

    void Awake()
    {
        // The random 0 to 1 s offset staggers the first send, so tanks that awake together do not
        // all send on the same frame.
        nextSendTime = Time.time + 0.08f + Random.Range(0f, 1f);
        tank = GetComponent<TankBase>();
    }

    void Update()
    {
        if (Common.IsBattleStarted() && Time.time > nextSendTime)
        {
            // Scheduling from the current time allows at most one send per 0.08 s, about 12.5 per
            // second, whatever the frame rate.
            nextSendTime = Time.time + 0.08f;
            SendPos();
        }
    }

    void SendPos()
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so a call
        // after destruction does nothing.
        if (this == null)
        {
            return;
        }
        bool sendBody = false;
        bool sendBodyDir = false;
        bool sendTurret = false;
        Vector3 bodyPos;
        Vector3 bodyDir;

        bodyPos = transform.position;
        bodyDir = transform.forward;

        // 炮塔
        if (tank.dummy_paota)
        {
            Vector3 v = tank.dummy_paota.transform.localEulerAngles;
            // Comparisons are exact, so any change in the float triggers a send; each last value
            // is updated as soon as it differs.
            if (v.y != lastPaota)
            {
                sendTurret = true;
                lastPaota = v.y;
            }
        }

        // 履带体转向
        if (lastDir != bodyDir)
        {
            sendBodyDir = true;
            lastDir = bodyDir;
        }

        // 履带体
        if (lastPos != bodyPos)
        {
            sendBody = true;
            lastPos = bodyPos;
        }

        // Nothing changed since the previous check, so no packet is sent.
        if (!sendBody && !sendBodyDir && !sendTurret)
        {
            return;
        }

        bool _reverse = false;

        motor = tank.motor;
        _reverse = motor.reverse;

        req.instanceID = (int)BattleServerInfoHandle.instanceID;

        if (tank.isPlayer == true)
        {
            // The local player's tank is sent with aiID 0; any other tank is sent with its player
            // id.
            req.aiID = 0;
        }
        else
        {
            req.aiID = (int)tank.GetPlayerID();
        }

        req.posInfo.bodyPosX = Common.PVP_ConvertInt(transform.position.x);
        req.posInfo.bodyPosY = Common.PVP_ConvertInt(transform.position.y);
		req.posInfo.bodyPosZ = Common.PVP_ConvertInt(transform.position.z);
		req.posInfo.bodyRotX = Common.PVP_ConvertInt(transform.eulerAngles.x);
		req.posInfo.bodyRotY = Common.PVP_ConvertInt(transform.eulerAngles.y);
		req.posInfo.bodyRotZ = Common.PVP_ConvertInt(transform.eulerAngles.z);
		req.distance = (int)tank.motor.movedDistance;
		req.posInfo.turretY = Common.PVP_ConvertInt(lastPaota);
		req.posInfo.gunX = Common.PVP_ConvertInt(tank.part_gun.GetTransform().localEulerAngles.x);
		// Speed is divided by 3.6 before conversion, so 36 becomes 10.
		req.posInfo.speed = Common.PVP_ConvertInt(tank.GetCurrentSpeed() / 3.6f);
        req.posInfo.isReverse = _reverse;
        req.posInfo.timestamp = (long)Common.GetClientTimetamp(); 
        Common.SendNewProto(req, false, false, 254u);
    }
}
