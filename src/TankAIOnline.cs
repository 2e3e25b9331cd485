/*
 * A tank component that switches between local AI control and following a networked player.
 * AddShadowPlayer adds a disabled TankPlayerOnline shadow and a TankNetPosSync, and it must run
 * before SetUI, SetHP or Activate, since they all use shadowPlayer. Delegate disables both and
 * runs this AI; CancelDelegate re-enables them and hands control back to the shadow. HP and UI
 * updates are mirrored to the shadow, so whichever component is active shows current values.
 * Static helpers provide navmesh path search, random ground points, and aim and line-of-fire
 * tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TankAIOnline : TankBase
{
    public bool debug = false;

    public TankAIManager.AIState aiState;

    protected TankBase currentTarget = null;
    public delegate void PathCallback(List<Vector3> lst);
    public PathCallback pathReadyCallback;
    public bool delegated = false;
    public List<TankBase> targetList = new List<TankBase>();
    protected TankPlayerOnline shadowPlayer;

    /// <summary>
    /// Reused by every SearchPath call: the list handed to the callback is this same instance, and
    /// the next search clears it.
    /// </summary>
    List<Vector3> path = new List<Vector3>();
    NavMeshPath pathResult = new NavMeshPath();

    public override void SetUI(UITank ui)
    {
        base.SetUI(ui);
        shadowPlayer.tankUI = ui;
    }

    public override void SetHP(int d, TankBase attacker = null)
    {
        base.SetHP(d, attacker);
        shadowPlayer.SetHP(d, attacker);
    }

    /// <summary>
    /// Returns at once if already delegated; it expects TankPlayerOnline and TankNetPosSync on the
    /// object.
    /// </summary>
    public static void Delegate(TankAIOnline tb)
    {
        if (tb.delegated)
            return;

        TankPlayerOnline tpo = tb.gameObject.GetComponent<TankPlayerOnline>();
        tpo.enabled = false;
        TankNetPosSync sync = tb.gameObject.GetComponent<TankNetPosSync>();
        sync.enabled = false;

        tb.enabled = true;
        // delegated must be set before Activate so that Activate takes the AI branch.
        tb.delegated = true;
        tb.Activate();
    }

    public void AddShadowPlayer()
    {
        TankNetPosSync sync = gameObject.AddComponent<TankNetPosSync>();
        shadowPlayer = gameObject.AddComponent<TankPlayerOnline>();
        shadowPlayer.SetData(data);
        shadowPlayer.SetPlayerID(id);
        shadowPlayer.enabled = false;
        sync.enabled = false;
    }

    public static void CancelDelegate(TankAIOnline tb)
    {
        if (tb.delegated)
        {
            TankPlayerOnline tpo = tb.gameObject.GetComponent<TankPlayerOnline>();
            tpo.enabled = true;
            tpo.Activate();

            TankNetPosSync sync = tb.gameObject.GetComponent<TankNetPosSync>();
            sync.enabled = true;
            // Clearing isAI and disabling SendPosSync stops this tank sending its own position.
            // SendPosSync is added by Activate's delegated branch.
            tb.isAI = false;
            tb.enabled = false;
            tb.delegated = false;
            tb.gameObject.GetComponent<SendPosSync>().enabled = false;
        }
    }

    public override void Activate()
    {
        Debug.LogWarning("TANKAIOnline activate " + this.delegated);

        // Not delegated: the tank follows a remote player. It runs the base setup, enables
        // posSync, enables and activates the shadow, and disables this AI component.
        if (delegated == false)
        {
            Debug.LogWarning(this.id + " 托管为玩家 " + data.Name);
            base.Activate();
            posSync.enabled = true;
            shadowPlayer.enabled = true;
            shadowPlayer.Activate();
            this.enabled = false;
        }
        else
        {
            // Delegated: the base setup runs only if it has not happened yet (motor still null).
            // The rigidbody is then made dynamic, and SendPosSync and PlayerViewTester are added
            // on first use and enabled.
            if (motor == null)
            {
                base.Activate();
            }

            isAI = true;
            SendPosSync sync = gameObject.GetComponent<SendPosSync>();
            if (sync == null)
            {
                sync = gameObject.AddComponent<SendPosSync>();
            }

            sync.enabled = true;

            Rigidbody rg = gameObject.GetComponent<Rigidbody>();
            rg.constraints = RigidbodyConstraints.None;
            rg.useGravity = true;
            rg.isKinematic = false;

            PlayerViewTester tester = gameObject.GetComponent<PlayerViewTester>();
            if (tester == null)
            {
                tester = gameObject.AddComponent<PlayerViewTester>();
            }
            tester.enabled = true;
        }
    }

    protected override void Update()
    {
        // AI logic runs only while the level is in the battling state.
        if (LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling)
        {
            return;
        }

        base.Update();
    }

    public bool SearchPath(Vector3 v, PathCallback callback, bool retry = false)
    {
        path.Clear();
        // SampleHeight is relative to the terrain's origin, so the terrain's y position is added
        // to snap the target onto the world-space surface.
        v.y = Terrain.activeTerrain.SampleHeight(v) + Terrain.activeTerrain.gameObject.transform.position.y;

        // An area mask of -1 allows all navmesh areas. The callback fires synchronously and only
        // for a non-empty corner list, but the method returns true even when the list is empty.
        if (NavMesh.CalculatePath(transform.position, v, -1, pathResult))
        {
            path.AddRange(pathResult.corners);
            if (path.Count > 0)
            {
                if (callback != null)
                {
                    callback(path);
                }
            }

            return true;
        }

        // On failure, one retry is made if a navmesh edge near v is found. The retry reuses the
        // same v, and its result is not returned, so the caller still gets false.
        NavMeshHit hit;
        if (retry == false)
        {
            if (NavMesh.FindClosestEdge(v, out hit, -1))
            {
                SearchPath(v, callback, true);
            }
        }

        return false;
    }

    public void UpdateTarget()
    {
        targetList.Clear();

        // Rebuilds the list from the view's visible players, keeping alive tanks from a different
        // group.
        for (int i = 0; i < view.canSeeList.Count; i++)
        {
            BattlePlayer p = view.canSeeList[i];
            if (p.playerTank.IsAlive() && p.playerTank.GetGroup() != this.GetGroup())
            {
                targetList.Add(p.playerTank);
            }
        }
    }

    public static Vector3 GetRandomPosition(float x, float z, float radius)
    {
        // The direction comes from two uniform components normalized, and its length is uniform in
        // [0, radius], so points cluster toward the centre.
        Vector3 rPos = new Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f, 1.0f)).normalized * UnityEngine.Random.Range(0.0f, radius);
        rPos += new Vector3(x, 0, z);

        RaycastHit hit;
        Vector3 downOriginal = rPos + new Vector3(0, 500, 0);
        Vector3 dorDirection = rPos + new Vector3(0, -500, 0);
        // Casts from 500 units above to 500 below on the Ground layer. A miss leaves hit.point at
        // Vector3.zero, which is how failure is detected.
        Physics.Linecast(downOriginal, dorDirection, out hit, 1 << LayerMask.NameToLayer("Ground"));

        if (hit.point != Vector3.zero)
        {
            return hit.point;
        }

        Vector3 upOriginal = rPos + new Vector3(0, 500, 0);
        Vector3 downDirection = rPos + new Vector3(0, -500, 0);

        RaycastHit hit2;
        Physics.Linecast(upOriginal, downDirection, out hit2, 1 << LayerMask.NameToLayer("Ground"));
        if (hit2.point != Vector3.zero)
        {
            return hit2.point;
        }

        // Fallback when no ground is hit: the given x and z at height 0.
        return new Vector3(x,0,z);
    }

    public static bool AimedAtTarget(TankBase tank, TankBase target)
    {
        // Counts as aimed when the folded angle is under 0.6 degrees.
        if (GetGunAngle(tank, target) < 0.6f)
        {
            return true;
        }

        return false;
    }

    public static float GetGunAngle(TankBase tank, TankBase target)
    {
        Vector3 tankDummyPos = target.GetDummyHit().position;
        Vector3 difPos = tankDummyPos - tank.dummy_paoguan.position;
        float fAngle = Vector3.Angle(tank.dummy_paoguan.forward, difPos);
        // Angles above 90 are folded, so a target directly behind the barrel (180 degrees) reads
        // as 0.
        if (fAngle > 90)
        {
            fAngle = 180 - fAngle;
        }

        return fAngle;
    }

    public static bool TestAttack(TankBase tank, TankBase target)
    {
        RaycastHit hit;
        // Casts 400 units along the barrel on attackLayer. The result is true only if the first
        // hit's root transform is the target's transform, so any obstruction in between makes it
        // false.
        Vector3 endPos = tank.dummy_paoguan.position + tank.dummy_paoguan.transform.forward * 400;
        if (Physics.Linecast(tank.dummy_paoguan.position, endPos, out hit, LevelManagerBase.attackLayer))
        {
            if (hit.transform.root == target.transform)
            {
                return true;
            }
        }

        return false;
    }
}
