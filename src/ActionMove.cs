/*
 * Steers a tank along a list of waypoints by driving its motor each frame, and hands steering to
 * an inner instance while the tank sidesteps another tank. Update first looks for a recent head-on
 * contact with static geometry. If it finds one, it runs a short back-off coroutine that suspends
 * normal steering; otherwise it calls UpdateMode on itself or on the inner instance, depending on
 * mode. UpdateMode moves to the next waypoint once the current one is in reach and calls
 * MoveToPos, which chooses forward or reverse driving and a speed cap.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionMove : AIAction {

    public enum Mode {
        move,
        avoid
    }

    public delegate void VoidCallback();
    public bool done = true;
    protected float reachDist = 3f;
    protected Vector3 moveDest;
    protected Vector3 currentMoveDest;
    protected Vector3 lastMoveDest;
    protected int currentMoveIdx = 0;
    protected TankAIOnline tank;
    public VoidCallback doneCallback;

    private List<Vector3> path = new List<Vector3>();

    protected Vector3 lastCheckStuckPos;
    private float checkStuckTime;
    private bool canReverse = false;
    protected ActionMove avoidMove;
    protected TankBase avoidTank;

    protected TankPart_Motor motor;
    /// <summary>
    /// A negative value means no override; otherwise MoveToPos uses it as the speed cap once the
    /// tank faces its target.
    /// </summary>
    protected float avoidSpeed = -1f;
    /// <summary>
    /// The inner avoidance instance comes from the second constructor, so it has no inner instance
    /// of its own.
    /// </summary>
    public ActionMove(TankAIOnline tb) {
        tank = tb;
        motor = tank.motor;
        avoidMove = new ActionMove(tb, true);
    }

    public ActionMove(TankAIOnline tb, bool b) {
        tank = tb;
    }

    protected static float avoidAheadTime = 4f;

    #region util

    public void PreAction() {
    }

    private static NavMeshPath navPathResult = new NavMeshPath();
    private static BetterList<Vector3> filterList = new BetterList<Vector3>();
    /// <summary>
    /// Drops leading corners within 3 units of the start so the first point is not one already
    /// reached; if no corner is farther, all corners are kept. Returns null when no path exists.
    /// The static buffers are shared by every call.
    /// </summary>
    public static Vector3[] CaculatePath(Vector3 from, Vector3 to) {
        if (NavMesh.CalculatePath(from, to, -1, navPathResult)) {
            int startIdx = 0;
            for (int i = 0; i < navPathResult.corners.Length; i++) {
                if (Vector3.Distance(from, navPathResult.corners[i]) > 3f) {
                    startIdx = i;
                    break;
                }
            }
            filterList.Clear();
            for (int i = startIdx; i < navPathResult.corners.Length; i++) {
                filterList.Add(navPathResult.corners[i]);
            }
            return filterList.ToArray();
        }
        else {
            return null;
        }
    }
    #endregion

    #region step , move方法一般步骤

    public void ClearPath() {
        path.Clear();
    }
    /// <summary>
    /// Copies the list and reads its last element as the final destination, so the list must not be
    /// empty. Calls are ignored during a static-contact back-off. doneCallback is cleared here, so
    /// a callback has to be assigned after this call.
    /// </summary>
    public void SetDestination(List<Vector3> ps, bool b) {
        if (contactStatic) {
            return;
        }
        Stop();

        avoidSpeed = -1f;
        canReverse = b;

        path.Clear();
        path.AddRange(ps);

        moveDest = path[path.Count - 1];
        currentMoveIdx = 0;
        currentMoveDest = path[0];

        doneCallback = null;

        lastMoveDest = tank.transform.position;


        lastCheckStuckPos = tank.transform.position;
        done = false;
        mode = Mode.move;

        Vector3 toDir = tank.transform.forward;
        if (canReverse) {
            toDir = -tank.transform.forward;
        }
    }

    private float AngleToDest(Vector3 dest) {
        Vector3 toTarget = dest - tank.transform.position;
        toTarget.y = 0;
        Vector3 forward = tank.transform.forward;
        forward.y = 0;
        float angle = Vector3.Angle(forward, toTarget);

        return angle;
    }

    /// <summary>
    /// Height is dropped in local space, so only horizontal distance is compared with reachDist.
    /// </summary>
    private bool reachDest(Vector3 dest) {
        Vector3 localDir = tank.transform.InverseTransformPoint(dest);
        localDir.y = 0;
        if (localDir.magnitude > reachDist) {
            return false;
        }
        else {
            return true;
        }
    }

    public void Do() {
    }

    public void PostAction() {
        Stop();
    }

    /// <summary>
    /// Emptying the path keeps UpdateMode idle until a new destination is set.
    /// </summary>
    public void Stop() {
        if (path != null) {
            path.Clear();
        }

        tank.motor.SetLimitedSpeed(0);
        tank.motor.SetLookRotate(Vector3.zero);
        tank.motor.SetForward(0);

        done = true;
    }
    #endregion

    void DrawCircle(Vector3 center, float radius, Color color) {
        Vector3 start = center + new Vector3(radius, 0, 0);
        for (int i = 0; i < 30; i++) {
            float a = (i + 1) / (float)30 * 3.1415927f * 2;
            Vector3 end = center + new Vector3(Mathf.Cos(a) * radius, 0, Mathf.Sin(a) * radius);
            Debug.DrawLine(start, end, color);
            start = end;
        }
    }

    /// <summary>
    /// Drives 10 units along the contact normal with reverse allowed, blocks other steering for 2
    /// seconds through contactStatic, then stops.
    /// </summary>
    private IEnumerator ResolveStatic(Vector3 dir) {
        Stop();
        avoidMove.Stop();
        contactStatic = true;
        MoveToPos(tank.transform.position + dir * 10, true);
        yield return new WaitForSeconds(2f);
        contactStatic = false;
        Stop();
    }

    protected bool contactStatic = false;
    public void Update() {
        // A back-off starts only if there is no guide manager, no back-off is running and the last
        // static contact is under 5 seconds old. The travel direction (forward, flipped when
        // reversing) must also point into the surface, giving a negative dot product with its
        // normal.
        if (BattleGuideManager.instance == null && !contactStatic && Time.time - motor.lastContactStaticTime < 5f) {
            Vector3 dir = motor.lastContactStaticPosition.normal;
            Vector3 dir2 = tank.transform.forward;
            if (motor.reverse) {
                dir2 = -dir2;
            }
            if (Vector3.Dot(dir, dir2) < 0) {
                Common.LogWarning(((MonoBehaviour)tank).name + " contact static");
                tank.StartCoroutine(ResolveStatic(dir));
            }
        }
        if (contactStatic) {
            return;
        }
        switch (mode) {
            case Mode.move:
                UpdateMode();
                break;
            case Mode.avoid:
                avoidMove.UpdateMode();
                break;
        }
    }

    public void DebugMove() {
    }

    public Mode mode;

    public void SetAvoidSpeed(float f) {
        avoidSpeed = f;
    }
    protected void Move() {
        MoveToPos(currentMoveDest, canReverse);
    }
    /// <summary>
    /// With reverse allowed and the target behind, the look target becomes the target mirrored
    /// through the tank, a point in front, while the motor is set to reverse. toDir flips to match,
    /// so the angle check measures from the leading side.
    /// </summary>
    protected void MoveToPos(Vector3 pos, bool rev) {
        Vector3 localDir = tank.transform.InverseTransformPoint(pos);
        Vector3 toDir = tank.transform.forward;
        if (rev) {
            if (localDir.z > 0) {
                tank.motor.SetLookRotate(pos);
                tank.motor.SetReverse(false);
                tank.motor.SetForward(1);
            }
            else {
                toDir = -toDir;
                Vector3 backDir = tank.transform.TransformPoint(-localDir);
                tank.motor.SetLookRotate(backDir);
                tank.motor.SetReverse(true);
                tank.motor.SetForward(1);
            }
        }
        else {
            tank.motor.SetLookRotate(pos);
            tank.motor.SetReverse(false);
            tank.motor.SetForward(1);
        }

        //计算是否需要减速
        float angleDist = Vector3.Angle(toDir, pos - tank.transform.position) / tank.motor.rotSpeed;//转动到目标方向所需时间

        // angleDist is the turn time in seconds: 90 degrees at rotSpeed 90 takes 1 s, which is
        // over 0.5, so the cap is 1. Otherwise, at 36 km/h (10 m/s) and 5 units away the target is
        // 0.5 s off, so the cap is 5. When the target is over 1 s away, or speed is zero, -1 is
        // passed.
        if (angleDist > 0.5f) {
            tank.motor.SetLimitedSpeed(1f);
        }
        else {
            float dist = localDir.magnitude;
            if (avoidSpeed >= 0) {
                tank.motor.SetLimitedSpeed(avoidSpeed);
            }
            else {
                float speed = tank.GetCurrentSpeed() / 3.6f;//m/s
                if (dist / speed > 1f) {
                    tank.motor.SetLimitedSpeed(-1);
                }
                else {
                    tank.motor.SetLimitedSpeed(dist);
                }
            }
        }
    }

    /// <summary>
    /// After the last waypoint the action stops, and the done callback runs once and is cleared.
    /// </summary>
    public void UpdateMode() {
        if (path == null || path.Count == 0 || done) {
            return;
        }

        if (!done) {
            if (reachDest(currentMoveDest)) {
                lastMoveDest = currentMoveDest;
                currentMoveIdx++;
                if (currentMoveIdx <= path.Count - 1) {
                    currentMoveDest = path[currentMoveIdx];
                }
                else {
                    Stop();
                    if (doneCallback != null) {
                        doneCallback();
                        doneCallback = null;
                    }
                    return;
                }
            }
        }

        Move();
    }

    /// <summary>
    /// Returning to move mode stops the inner instance, forgets the avoided tank and turns reverse
    /// off for the outer path.
    /// </summary>
    public void SetMode(Mode m) {
        if (mode != m) {
            mode = m;
            if (mode == Mode.move) {
                avoidMove.Stop();
                avoidMove.avoidTank = null;

                canReverse = false;
            }
        }
    }
    /// <summary>
    /// Sets one sidestep point in the tank's local frame. If the other tank is more ahead or behind
    /// than sideways, the point is 10 units to the opposite local x side at the same depth: (2, 0,
    /// 8) gives (-10, 0, 8). Otherwise the point lies 10 units straight ahead or behind, opposite
    /// its z. The inner instance may reverse only when the other tank is in front.
    /// </summary>
    public void SetAvoider(TankBase tb) {
        if (avoidMove.avoidTank != tb) {
            canReverse = true;
            avoidMove.ClearPath();
            avoidMove.avoidTank = tb;
            List<Vector3> lst = new List<Vector3>();
            Vector3 avoidPos = tank.transform.InverseTransformPoint(tb.transform.position);
            bool isOnX = true;
            if (Mathf.Abs(avoidPos.x) > Mathf.Abs(avoidPos.z)) {
                isOnX = false;
            }
            float avoidTankLength = tb.tankLength;
            Vector3 destPos = avoidPos;
            if (isOnX) { //avoidPos为相对于坦克的位置
                destPos.x = -avoidPos.x / Mathf.Abs(avoidPos.x) * 10;//特例10
                destPos.z = avoidPos.z;
                lst.Add(tank.transform.TransformPoint(destPos));
            }
            else {//avoidPos为相对于坦克的位置
                destPos.z = -avoidPos.z / Mathf.Abs(avoidPos.z) * 10;//特例10
                destPos.x = 0;
                lst.Add(tank.transform.TransformPoint(destPos));
            }

            if (avoidPos.z > 0) {
                avoidMove.SetDestination(lst, true);
            }
            else {
                avoidMove.SetDestination(lst, false);
            }
        }
        else if (mode == Mode.move) {
            Debug.LogError("error");
        }
    }
}
