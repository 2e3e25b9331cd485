/*
 * Drives a NavMesh agent either to chase a target or to patrol a queue of areas, and turns the
 * tank toward its movement at a limited rate. The Track and Patrol coroutines set the state field
 * while they run and reset it to None when they end. StartTrack calls Stop first, which clears the
 * area queue and stops all coroutines, so tracking always replaces patrol. StartPatrol appends to
 * the queue; while a patrol is already running, that loop picks up the new areas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrackTarget : MonoBehaviour
{
    public enum State
    {
        None,
        Patrol,
        Track
    }

    private Transform target;
    private int gapTime;
    private UnityEngine.NavMeshAgent agent;
    private TankBase tankBase;
    private Coroutine trackRoutine;
    public State state = State.None;

    public List<AIPathArea> areaDatas = new List<AIPathArea>();

    void Awake()
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        tankBase = GetComponent<TankBase>();
    }

    /// <summary>
    /// gapTime is the number of seconds between destination updates in Track.
    /// </summary>
    public void StartTrack(Transform t, int i)
    {
        target = t;
        gapTime = i;
        Stop();
        trackRoutine = StartCoroutine(Track());
    }

    public void Stop()
    {
        try
        {
            state = State.None;
            areaDatas.Clear();
            StopAllCoroutines();
            // Each step runs inside the try, so any exception is logged and not passed to the
            // caller.
            agent.SetDestination(this.transform.position);
            agent.ResetPath();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Unlike Stop, this ends only the tracking coroutine and keeps the area queue.
    /// </summary>
    public void StopTracking()
    {
        try
        {
            if (trackRoutine != null)
            {
                StopCoroutine(trackRoutine);
                trackRoutine = null;
            }
            state = State.None;
            agent.ResetPath();
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.ToString());
        }
            
    }

    public void StartPatrol(AIPathArea[] pos)
    {
        areaDatas.AddRange(pos);
        // When a patrol is already running, its loop reads the extended queue, so no second
        // coroutine starts.
        if (state != State.Patrol)
        {
            StopTracking();
            StartCoroutine(Patrol());
        }
    }

    public Vector3 position;
    public int stayCount = 0;
    IEnumerator Patrol()
    {
        state = State.Patrol;
        AIPathArea area = null;
        Vector3 pos = Vector3.zero;
        if (areaDatas.Count > 0)
        {
            area = areaDatas[0];
            pos = TankAIOnline.GetRandomPosition(Common.PVP_ConvertFloat((int)area.tarX), Common.PVP_ConvertFloat((int)area.tarZ), Common.PVP_ConvertFloat((int)area.radius));
        }

        // Once a second, the loop compares the agent's position with the last sample. Five
        // straight samples within 1 unit count as stuck and pick a new point in the same area.
        // Reaching the point, or an invalid path, drops the first area and moves on to the next.
        while (areaDatas.Count > 0 && tankBase != null && tankBase.IsAlive())
        {
            agent.SetDestination(pos);
            yield return new WaitForSeconds(1f);
            float distance = Vector3.Distance(agent.transform.position, position);
            if (distance <= 1.0f)
            {
                stayCount++;
            }
            else
            {
                stayCount = 0;
            }
            position = agent.transform.position;
            //到达目标后移除掉该area
            if (stayCount >= 5)
            {
                stayCount = 0;
                if (areaDatas.Count > 0)
                {
                    area = areaDatas[0];
                    pos = TankAIOnline.GetRandomPosition(Common.PVP_ConvertFloat((int)area.tarX), Common.PVP_ConvertFloat((int)area.tarZ), Common.PVP_ConvertFloat((int)area.radius));
                }
            }

            else if (agent.remainingDistance <= 1.0f)
            {
                if (areaDatas.Count > 0)
                {
                    areaDatas.Remove(areaDatas[0]);
                    if (areaDatas.Count > 0)
                    {
                        area = areaDatas[0];
                        pos = TankAIOnline.GetRandomPosition(Common.PVP_ConvertFloat((int)area.tarX), Common.PVP_ConvertFloat((int)area.tarZ), Common.PVP_ConvertFloat((int)area.radius));
                    }
                }
            }
            else if (agent.pathStatus == UnityEngine.NavMeshPathStatus.PathInvalid)
            {
                areaDatas.Remove(areaDatas[0]);
                if (areaDatas.Count > 0)
                {
                    area = areaDatas[0];
                    pos = TankAIOnline.GetRandomPosition(Common.PVP_ConvertFloat((int)area.tarX), Common.PVP_ConvertFloat((int)area.tarZ), Common.PVP_ConvertFloat((int)area.radius));
                }
            }
        }
        state = State.None;
    }

    IEnumerator Track()
    {
        state = State.Track;
        stayCount = 0;
        while (tankBase != null && tankBase.IsAlive())
        {
            if (agent == null)
            {
                agent = GetComponent<UnityEngine.NavMeshAgent>();
            }

            float distance = 160.0f;
            // Leads the target by 160 units along the agent's own heading, jittered by up to ±5
            // degrees; a zero velocity normalizes to zero, so the aim falls on the target itself.
            Vector3 pos = Quaternion.Euler(0, Random.Range(-5.0f, 5.0f), 0) * agent.velocity.normalized * distance;
            if (target && target.transform)
            {
                agent.SetDestination(target.transform.position + pos);
            }
            else
            {
                break;
            }

            yield return new WaitForSeconds(gapTime);
        }
        state = State.None;
    }

    void Update()
    {
        Quaternion q2 = transform.rotation;

        if (tankBase.IsAlive() && agent != null && agent.remainingDistance > 1.0f)
        {
            transform.LookAt(transform.position + agent.velocity);

            Quaternion q1 = q2;
            Quaternion q3 = transform.rotation;

            // Limits turning to the wheel-speed attribute in degrees per second; at 90 and a 0.02
            // s frame that is at most 1.8 degrees.
            Quaternion ret = Quaternion.RotateTowards(q1, q3, tankBase.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_WheelSpeed) * Time.deltaTime);

            Vector3 eulerAngles = transform.localEulerAngles;
            // Only yaw is kept, so the tank never pitches or rolls toward its velocity.
            eulerAngles.x = eulerAngles.z = 0;
            eulerAngles.y = ret.eulerAngles.y;
            transform.localEulerAngles = eulerAngles;
        }
    }
}
