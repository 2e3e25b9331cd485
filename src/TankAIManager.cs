/*
 * Drives the computer-controlled tanks of one team: a TankAIManager component per group builds an
 * AIState for each TankAIOnline on that team and updates them every frame while the level is
 * battling. Each frame, every delegated living AI first refreshes its target. AIState.Update then
 * gathers enemy info, safe positions and line-of-sight targets before AIDecisionExecute acts on
 * the current decision. Every ai_thinkTime seconds AIDecision.Decision picks a decision type, and
 * SetDecision passes each change to OnChangeDecision, which starts the matching move and restarts
 * a one-second delay. Movement and firing run through each state's ActionMove and ActionAttack,
 * which are updated last; per-area scores are summed from short samples and published to areaScore
 * for decisions to read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// One instance exists per group; each AIState keeps a reference back to it so that AIDecision can
/// read areaScore.
/// </summary>
public class TankAIManager : MonoBehaviour
{
    /// <summary>
    /// Turns the current decision of one AIState into actions. Update waits until one second after
    /// the last OnChangeDecision. For attack decisions, AttackInArea picks a state through SetState
    /// and UpdateState acts on it: hold still to fire, move past the enemy, or fall back to a safe
    /// position.
    /// </summary>
    public class AIDecisionExecute
    {
        protected enum State
        {
            hide,
            canFire,
            cannotFire,
            findBetterPos,
            fireTimeout,
        }
        public float lastFireTime;
        /// <summary>
        /// Time of the last decision change; Update does nothing until a full second has passed
        /// since it.
        /// </summary>
        float time;
        public TankAIManager.AIState aiState;
        /// <summary>
        /// Starts as canFire and changes only through SetState, which stops the current move on
        /// every change.
        /// </summary>
        State state = State.canFire;
        protected float updateStateTime;
        int layer = (1 << LayerMask.NameToLayer("Ground"))
                    | (1 << LayerMask.NameToLayer("Default"));

        public AIDecisionExecute(TankAIManager.AIState st)
        {
            aiState = st;

        } 

        /// <summary>
        /// Acts on the state that AttackInArea has just set.
        /// </summary>
        protected void UpdateState(bool inSelfArea)
        {
            switch (state)
            {
                case State.canFire:
                    if (aiState.tank.debug)
                        Debug.LogWarning("可以开火");
                    // Stops to fire when the gun is not limited and the chosen target is in line
                    // of sight; otherwise, once the previous move has finished, it repositions.
                    if (!aiState.tank.part_gun.limited
                        && aiState.attackableTargets.Contains(aiState.currentTarget))
                    {
                        aiState.move.Stop();
                    }
                    else if (aiState.move.done)
                    {
                        int count = TankAIAreaManager.instance.ssps.Length;
                        List<SceneStragyPoint> nearSsps = new List<SceneStragyPoint>();
                        // Keeps strategy points that lie beyond the nearest enemy as seen from
                        // this tank. Example: tank at the origin and enemy at (10,0,0) give
                        // attackVec (10,0,0); a point at (15,0,3) has temp (5,0,3) and a dot of
                        // 50, so it is kept; a point at (5,0,0) has a dot of -50 and is dropped.
                        Vector3 attackVec = aiState.enemyInfo.nearestEnemy.transform.position - aiState.tank.transform.position;
                        for (int i = 0; i < count; i++)
                        {
                            Vector3 temp = TankAIAreaManager.instance.ssps[i].transform.position - aiState.enemyInfo.nearestEnemy.transform.position;
                            if(Vector3.Dot(temp, attackVec) > 0)
                                nearSsps.Add(TankAIAreaManager.instance.ssps[i]);
                        }
                        if (nearSsps.Count > 0)
                        {
                            // A random kept point becomes the destination; if no point qualifies,
                            // the tank stays where it is.
                            SceneStragyPoint point = nearSsps[UnityEngine.Random.Range(0, nearSsps.Count)];
                            aiState.MoveToPos(point.transform.position);
                        }
                    }
                    break;
                // The three waiting states share one response: try to hide.
                case State.hide:
                case State.cannotFire:
                case State.fireTimeout:
                    if (aiState.tank.debug)
                        Debug.LogWarning("火炮冷却中");
                    TryHide();
                    break;
            }
        }

        /// <summary>
        /// With no enemy in line of sight, the tank stops once the nearest living enemy is far
        /// enough away: beyond 50 units when health is above 0.5, beyond 100 otherwise. With no
        /// living enemy, distToNearest is float.MaxValue, so it stops in that case too. With
        /// enemies in sight and the last move finished, it heads for a cached safe position.
        /// </summary>
        protected void TryHide()
        {
            if (aiState.attackableTargets.Count == 0) //no enemy
            {   
                if (aiState.tank.GetHealth() > 0.5f)
                {
                    if (aiState.enemyInfo.distToNearest > 50)
                    {
                        aiState.move.Stop();
                    } 
                }
                else
                {
                    if (aiState.enemyInfo.distToNearest > 100)
                    {
                        aiState.move.Stop();
                    } 
                }
            }
            else if (aiState.move.done)
            {
                aiState.MoveToPos(aiState.GetSafePos());
            } 
        }

        /// <summary>
        /// Only a real change logs, stops movement and resets updateStateTime, so calling it every
        /// tick with the same state leaves a move that is under way alone.
        /// </summary>
        protected void SetState(State st)
        {
            if (state != st)
            {
                if(aiState.tank.debug)
                    Debug.LogWarning("set state " + st);
                state = st;
                aiState.move.Stop();
                updateStateTime = 0;
            }
        }

        /// <summary>
        /// Picks a target, then sets one state by priority. A hit within the last 10 seconds gives
        /// hide, then weapon 0 not ready gives cannotFire, then more than canAttackCount visible
        /// targets gives hide; only otherwise is the state canFire. Example: two visible targets,
        /// no recent hit and a ready gun give hide. Nothing happens when no target can be selected.
        /// </summary>
        void AttackInArea(bool inSelfArea = false)
        {
            aiState.SelectTarget();
            if (aiState.currentTarget != null)
            {   
                int canAttackCount = 1;
                if (aiState.tank.debug)
                    Debug.LogWarning(aiState.tank.player.playername + " "+ aiState.move.done + "  area=" + aiState.tank.area.idx + "  currentTarget=" + aiState.currentTarget.gameObject.name + " state=" + state +"  attackable = " + aiState.attackableTargets.Count);
                //成为攻击目标
                if (Time.time - aiState.tank.lastHitTime < 10)
                {
                    SetState(State.hide);
                }
                //炮管冷却中
                else if (!aiState.tank.GetWeapon(0).CanFire())
                {
                    SetState(State.cannotFire);
                }
                // 有多个可攻击的目标
                else if (aiState.attackableTargets.Count > canAttackCount)
                {
                    SetState(State.hide);
                }
                else
                {
                    SetState(State.canFire);
                }
                UpdateState(inSelfArea);

            }
        }

        /// <summary>
        /// Called every frame from AIState.Update, after the target lists and enemy info have been
        /// refreshed.
        /// </summary>
        public void Update()
        {
            if (Time.time - time < 1)
                return;
            if (aiState.tank.debug)
                Debug.LogWarning("decesion: " + aiState.currentDecision);

            switch (aiState.currentDecision)
            {
                case TankAIManager.AIDecision.DecisionType.attackInArea:
                    AttackInArea();
                    break;
                case TankAIManager.AIDecision.DecisionType.none:
                    break;
                case TankAIManager.AIDecision.DecisionType.searchArea:
                    // When the search move ends, forcing the same decision reruns
                    // OnChangeDecision, which picks a new point and restarts the one-second delay.
                    if (aiState.move.done)
                    {
                        aiState.SetDecision(AIDecision.DecisionType.searchArea, true);
                    }
                    break;
                case TankAIManager.AIDecision.DecisionType.moveToArea:
                    // Starts fighting once the tank reaches targetArea, or earlier if more than
                    // one enemy comes into line of sight on the way.
                    if (aiState.tank.area == aiState.targetArea || aiState.attackableTargets.Count > 1)
                    {
                        AttackInArea(true);
                    }

                    break;
                case TankAIManager.AIDecision.DecisionType.wait:
                    // Drops straight to none without calling OnChangeDecision, so wait lasts a
                    // single executed tick.
                    aiState.currentDecision = TankAIManager.AIDecision.DecisionType.none;
                    break;
            }
        }

        /// <summary>
        /// Reached only through AIState.SetDecision. It records the time of the change and issues
        /// the first move for the new decision.
        /// </summary>
        public void OnChangeDecision()
        {
            time = Time.time;
            if (aiState.tank.debug)
                Debug.LogWarning("Change decision: " + aiState.currentDecision);
            switch (aiState.currentDecision)
            {
                case TankAIManager.AIDecision.DecisionType.attackInArea:
                    break;
                case TankAIManager.AIDecision.DecisionType.evacuate:
                    break;
                case TankAIManager.AIDecision.DecisionType.none:
                    break;
                case TankAIManager.AIDecision.DecisionType.searchArea:
                    // Gathers every scene point of every area and sends the tank to a random one,
                    // at the position that point's GetPos gives for this tank.
                    List<SceneStragyPoint> result = new List<SceneStragyPoint>();
                    for (int i = 0; i < TankAIAreaManager.instance.areas.Count; i++)
                    {
                        TankAIAreaManager.AIArea a = TankAIAreaManager.instance.areas[i];
                        for (int j = 0; j < a.scenePoints.Count; j++)
                        {
                            result.Add(a.scenePoints[j]);
                        }
                    }


                        if (result.Count > 0)
                        {
                            aiState.MoveToPos(result[UnityEngine.Random.Range(0, result.Count)].GetPos(aiState.tank));
                        }
                        else
                        {
                            // With no scene points, the tank aims at the terrain's middle, using
                            // size.x for both axes, and shifts it sideways by up to 60% of half
                            // the width. Example: a width of 1000 gives halfSize 500, the point
                            // (500, y, 500) from the terrain origin, and an x offset between -300
                            // and 300.
                            float halfSize = Terrain.activeTerrain.terrainData.size.x * 0.5f;
                            Vector3 pos = Terrain.activeTerrain.transform.position
                                            + Vector3.forward * halfSize
                                            + Vector3.right * halfSize;
                            pos += Vector3.right * UnityEngine.Random.Range(-halfSize*0.6f, halfSize*0.6f);
                            aiState.MoveToPos(pos);
                        }

                    break;
                case TankAIManager.AIDecision.DecisionType.moveToArea:
                    if (aiState.tank.debug)
                        Debug.LogWarning("move to pos: " + aiState.targetArea.idx);
                    // targetArea is dereferenced here, so it must be set before moveToArea is
                    // chosen.
                    aiState.MoveToPos(aiState.targetArea.centerPos);
                    break;
                case TankAIManager.AIDecision.DecisionType.wait:

                    break;

            }
        }
    }

    /// <summary>
    /// Chooses a decision type; it runs once per think interval for each living delegated AI.
    /// </summary>
    public class AIDecision
    {
        public enum Action
        {
            retreat,        //撤退
            attackArea,     //在己方区域攻击
            attackInOtherArea,//在对方区域进攻
            searchArea,
        }
        public enum DecisionType
        {
            none,           //无目的
            searchArea,     //寻找区域
            moveToArea,     //移动到指定区域
            attackInArea,   //区域攻击
            wait,           //待命
            evacuate        //撤退
        }

        static List<TankAIAreaManager.AIArea> possibleArea = new List<TankAIAreaManager.AIArea>();

        /// <summary>
        /// With no targets and nothing in line of sight, the tank searches; otherwise the areas are
        /// ranked and the decision becomes attackInArea. SetDecision ignores a repeated value, so
        /// choosing attackInArea again on each interval does not disturb the ongoing execution.
        /// </summary>
        public static void Decision(AIState aiState)
        {
            if(aiState.tank.targetList.Count == 0 && aiState.attackableTargets.Count == 0)
            {
                aiState.SetDecision(DecisionType.searchArea);
            }
            else
            {
                TankAIAreaManager.AIArea targetArea = aiState.tank.area;

                TankAIAreaManager.AIArea temp = aiState.tank.area;
                // tank.area must be one of the areas Init registered as a key; a null area or an
                // unknown area throws.
                float currentScore = aiState.manager.areaScore[temp];

                // Starting from the tank's own area score and accepting only strictly higher
                // scores means ties keep the tank's own area.
                float range = currentScore;
                for (int i = 0; i < TankAIAreaManager.instance.areas.Count; i++)
                {
                    TankAIAreaManager.AIArea nextArea = TankAIAreaManager.instance.areas[i];
                    float d = aiState.manager.areaScore[nextArea];
                    if (d > range)
                    {
                        range = d;
                        targetArea = nextArea;
                    }
                }
                aiState.SetDecision(DecisionType.attackInArea);
            }
        }
    }

    /// <summary>
    /// Per-tank record holding the move and attack actions, enemy summaries, the line-of-sight
    /// target list and cached safe positions. Update refreshes these before the executor reads
    /// them.
    /// </summary>
    public class AIState
    {
        /// <summary>
        ///敌方车辆
        /// </summary>
        public class EnemyInfo
        {
            public TankBase nearestEnemy;
            public TankBase weakestEnemy;
            public List<TankBase> downLVEnemy = new List<TankBase>();
            /// <summary>
            /// Stays float.MaxValue when no living target exists.
            /// </summary>
            public float distToNearest;
        }

        public EnemyInfo enemyInfo = new EnemyInfo();

        public ActionMove move;
        public ActionAttack attack;
        public Vector3 currentMoveTarget = Vector3.zero;
        /// <summary>
        /// Positions recorded while moving with no enemy in sight, capped at 11 by UpdateSafePos.
        /// </summary>
        public Queue<Vector3> safePosList = new Queue<Vector3>();
        public TankAIOnline tank;
        public TankBase currentTarget;
        public TankBase lastAttacker;

        public int myGroup;
        public int enemyGroup;
        protected SceneStragyPoint currentScenePoint;
        public TankAIManager manager;
        public AIDecision.DecisionType currentDecision;
        public AIDecisionExecute execute;
        public List<TankBase> attackableTargets = new List<TankBase>();
        public TankAIAreaManager.AIArea targetArea;

        bool playerTeamAI;

        /// <summary>
        /// Links the tank back to this state and creates the executor last, because it reads this
        /// object. GetGroup must return an integer string, or int.Parse throws. enemyGroup is set
        /// to 1 only for group 0; any other group leaves it at 0.
        /// </summary>
        public AIState(TankAIOnline ai, TankAIManager manager)
        {
            tank = ai;
            ai.aiState = this;
            this.manager = manager;
            move = new ActionMove(ai);
            attack = new ActionAttack(ai);
            execute = new AIDecisionExecute(this);

            myGroup = int.Parse(tank.GetGroup());

            if (myGroup == 0)
                enemyGroup = 1;
            // Marks AIs on the human player's team; only they run the message check in Update.
            if (ai.GetGroup() == TankPlayer.instance.GetGroup())
                playerTeamAI = true;
        }
        /// <summary>
        /// Static, so all AIState objects share it: the last time any AI had an enemy in line of
        /// sight.
        /// </summary>
        public static float lastAttackableTime = 0;
        /// <summary>
        /// True when this tank is listed on any scene point of its current area; false when it has
        /// no area.
        /// </summary>
        public bool OnScenePoint()
        {
            if (tank.area != null)
            {
                for (int i = 0; i < tank.area.scenePoints.Count; i++)
                {
                    SceneStragyPoint point = tank.area.scenePoints[i];
                    if (point.tankList.Contains(tank))
                        return true;
                }
            }
            return false;
        }
        public TankBase lastTarget;

        /// <summary>
        /// Uses the nearest enemy when none is in line of sight, or when the nearest is among those
        /// in sight. Otherwise it takes the visible target that needs the smallest turn of the gun
        /// barrel.
        /// </summary>
        public void SelectTarget()
        {
            if (attackableTargets.Count == 0)
            {
                SetTarget(enemyInfo.nearestEnemy);
            }
            else
            {
                if (attackableTargets.Contains(enemyInfo.nearestEnemy))
                {
                    SetTarget(enemyInfo.nearestEnemy);
                    return;
                }
                else
                {
                    // Only an angle below 180 replaces the pick, and each improvement calls
                    // SetTarget, so the attack action may be retargeted several times in one pass.
                    float angle = 180;
                    for (int i = 0; i < attackableTargets.Count; i++)
                    {
                        TankBase tb = attackableTargets[i];
                        float a = Common.GetAngle(Vector3.Angle(tank.dummy_paoguan.forward, tb.transform.position - tank.transform.position));
                        if (a < angle)
                        {
                            angle = a;
                            SetTarget(tb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These three helpers dereference tank.area, so they need the tank to be inside an area.
        /// </summary>
        public int GetAreaFriendCount()
        {
            return tank.area.GetFriendCount(tank.GetGroup());
        }
        public int GetAreaEnemyCount()
        {
            return tank.area.GetEnemyCount(tank.GetGroup());
        }

        public float GetAreaForce()
        {
            return tank.area.GetForceRatio(tank.GetGroup());
        }
        /// <summary>
        /// A repeated decision is ignored unless force is set, which keeps the one-second delay
        /// from restarting.
        /// </summary>
        public void SetDecision(AIDecision.DecisionType dec, bool force = false)
        {
            if (force || dec != currentDecision)
            {
                currentDecision = dec;
                execute.OnChangeDecision();
            }
        }

        /// <summary>
        /// Forwards to the attack action only when the target actually changes.
        /// </summary>
        public void SetTarget(TankBase tb)
        {
            if (currentTarget != tb)
            {
                currentTarget = tb;
                attack.SetTarget(currentTarget);
            }
        }

        /// <summary>
        /// Returns a random cached position, copied out of the queue, or the tank's own position
        /// when nothing is cached.
        /// </summary>
        public Vector3 GetSafePos()
        {
            if (safePosList.Count > 0)
            {
                return safePosList.ToArray()[UnityEngine.Random.Range(0, safePosList.Count)];
            }
            else
            {
                return tank.transform.position;
            }
        }

        /// <summary>
        /// Picks a random strategy point that lies on the side of center facing away from the
        /// living enemies, or null if there is none.
        /// </summary>
        public SceneStragyPoint GetNearestScenePointInArea(AIState state, Vector3 center)
        {
            Vector3 hideVec = Vector3.zero;
            Vector3 pos = state.tank.transform.position;
            for (int i = 0; i < state.tank.targetList.Count; i++)
            {
                TankBase target = state.tank.targetList[i];
                if (target.IsAlive())
                {
                    Vector3 temp = pos - target.transform.position;
                    // Each living target adds a 50-unit vector pointing from it toward this tank,
                    // so hideVec points away from the enemies as a whole.
                    hideVec += temp * 50 / temp.magnitude;
                }
            }

            List<SceneStragyPoint> goodPoints = new List<SceneStragyPoint>();
            for (int i = 0; i<TankAIAreaManager.instance.ssps.Length; i++)
            {
                SceneStragyPoint point = TankAIAreaManager.instance.ssps[i];
                // Example: one enemy at (0,0,20) and the tank at the origin give hideVec
                // (0,0,-50); a point 5 units behind center has offset (0,0,-5), a dot of 250, and
                // is kept.
                if(Vector3.Dot(point.transform.position - center, hideVec) > 0)
                {
                    goodPoints.Add(point);
                }
            }

            if(goodPoints.Count > 0)
            {
                return goodPoints[UnityEngine.Random.Range(0, goodPoints.Count)];
            }
            return null;
        }
        List<Vector3> directList = new List<Vector3>();
        /// <summary>
        /// Skips path search and gives the move action a one-point path; the same directList object
        /// is reused on each call.
        /// </summary>
        public void MoveToPosDirect(Vector3 dest, bool canReverse)
        {
            directList.Clear();
            directList.Add(dest);
            move.SetDestination(directList, canReverse);
        }
        /// <summary>
        /// A destination equal to currentMoveTarget is ignored and returns false. Otherwise the
        /// path comes from the tank's SearchPath, the move action receives the waypoints in the
        /// callback, and SearchPath's result is returned.
        /// </summary>
        public bool MoveToPos(Vector3 dest)
        {
            if (dest != currentMoveTarget)
            {
                bool canReverse = false;
                // Reversing is allowed when any visible enemy lies on the side opposite the
                // destination. Example: a destination at (0,0,10) and an enemy at (0,0,-20) give a
                // dot of -200, so canReverse is true.
                if (attackableTargets.Count > 0)
                {
                    Vector3 destVec = dest - tank.transform.position;
                    for (int i = 0; i < attackableTargets.Count; i++)
                    {
                        Vector3 target = attackableTargets[i].transform.position - tank.transform.position;
                        if (Vector3.Dot(destVec, target) < 0)
                        {
                            canReverse = true;
                            break;
                        }
                    }
                }

                return tank.SearchPath(dest, delegate (List<Vector3> lst)
                {
                    dest = currentMoveTarget;
                    move.SetDestination(lst, canReverse);
                }, false);
            }
            return false;
        }

        /// <summary>
        /// 超时一直未开火
        /// </summary>
        /// <returns></returns>
        public bool IsFireTimeOut()
        {
            // Here attack.nextFireTime marks the start of the current ready period: it is reset
            // while there are no targets and while weapon 0 cannot fire. True therefore means the
            // weapon has stayed ready for over 30 seconds with targets present. Example: a reset
            // at 100 s and a ready weapon at 131 s give 31 > 30.
            if (tank.targetList.Count == 0)
            {
                attack.nextFireTime = Time.time;
                return false;
            }

            if (tank.GetWeapon(0).CanFire())
            {
                if (Time.time - attack.nextFireTime > 30)
                {
                    if (tank.debug)
                        Debug.LogWarning("fire timeout");
                    return true;
                }
            }
            else
            {
                attack.nextFireTime = Time.time;
            }

            return false;
        }

        /// <summary>
        /// Rebuilt from scratch on each call. A living target counts when a line from the barrel
        /// dummy to its hit dummy crosses nothing on the Ground or Default layers.
        /// </summary>
        private void UpdateAttackableTarget() //检查目标是否目标可攻击
        {
            attackableTargets.Clear();
            int layer = (1 << LayerMask.NameToLayer("Ground"))
                     | (1 << LayerMask.NameToLayer("Default"));
            Vector3 start = tank.GetDummy("d_paoguan").position;
            Vector3 end = Vector3.zero;
            for (int i = 0; i < tank.targetList.Count; i++)
            {
                TankBase target = tank.targetList[i];
                if (target.IsAlive())
                {
                    end = target.GetDummyHit().position;

                    if (!Physics.Linecast(start, end, layer))
                    {
                        attackableTargets.Add(target);

                    }
                }
            }
            if(attackableTargets.Count> 0 )
                lastAttackableTime = Time.time;
        }

        public void UpdateEnemyInfo()
        {
            // The last attacker is kept only while it is still in targetList.
            lastAttacker = tank.GetLastAttacker();
            if (lastAttacker != null && !tank.targetList.Contains(lastAttacker))
            {
                lastAttacker = null;
            }

            enemyInfo.downLVEnemy.Clear();

            TankBase nearestEnemy = null;
            TankBase weakestEnemy = null;

            float distance = float.MaxValue;
            float health = float.MaxValue;

            for (int i = 0; i < tank.targetList.Count; i++)
            {
                TankBase tb = tank.targetList[i];
                if (!tb.IsAlive())
                    continue;
                // Lower level, or the same level with a lower Type, marks an enemy as weaker in
                // class.
                if (tb.data.Level < tank.data.Level)
                    enemyInfo.downLVEnemy.Add(tb);
                else if (tb.data.Level == tank.data.Level && tb.data.Type < tank.data.Type) //重型坦克克制中型坦克
                    enemyInfo.downLVEnemy.Add(tb);

                // Nearest and weakest are taken only from living targets; with none, both stay
                // null.
                float dis = Vector3.Distance(tb.transform.position, tank.transform.position);
                if (dis < distance)
                {
                    distance = dis;
                    nearestEnemy = tb;
                }
                if (tb.GetHealth() < health)
                {
                    health = tb.GetHealth();
                    weakestEnemy = tb;
                }
            }
            enemyInfo.nearestEnemy = nearestEnemy;
            enemyInfo.distToNearest = distance;
            enemyInfo.weakestEnemy = weakestEnemy;
        }


        /// <summary>
        /// Runs before AIState.Update each frame. A dead target or one no longer in targetList is
        /// dropped. currentTarget is cleared directly rather than through SetTarget, so the attack
        /// action is told separately.
        /// </summary>
        public void UpdateTargetAvailable()
        {
            tank.UpdateTarget();
            if (currentTarget != null)
            {
                // lastTarget keeps the previous target even after it is dropped below.
                lastTarget = currentTarget;

                if (!currentTarget.IsAlive())
                {
                    currentTarget = null;
                }

                if (!tank.targetList.Contains(currentTarget))
                {
                    currentTarget = null;
                }
                if (currentTarget == null)
                {
                    attack.SetTarget(null);
                }
            }
        }

        protected float safePosTime;

        /// <summary>
        /// At most once every 3 seconds while a move is under way and no enemy is in line of sight,
        /// it records the tank's position. The queue grows to 11 entries, since enqueuing is
        /// allowed up to a count of 10, and then swaps its oldest entry for each new one.
        /// </summary>
        void UpdateSafePos()
        {
            if (Time.time - safePosTime > 3 && !move.done)
            {
                safePosTime = Time.time;
                //移动过程中要缓存安全位置
                if (attackableTargets.Count == 0)
                {
                    if (safePosList.Count <= 10)
                        safePosList.Enqueue(tank.transform.position);
                    else
                    {
                        safePosList.Dequeue();
                        safePosList.Enqueue(tank.transform.position);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters: enemy info and line-of-sight targets must be current before the executor
        /// reads them.
        /// </summary>
        public void Update()
        {
            UpdateEnemyInfo();
            UpdateSafePos();

            UpdateAttackableTarget();

            execute.Update();

            // Once nextMessageTime has passed, a player-team AI with health below 0.3 and more
            // than one visible enemy sends message 2; otherwise, more than three visible enemies
            // send message 1.
            if (playerTeamAI && Time.time - nextMessageTime > 0)
            {
                if (tank.GetHealth() < 0.3f  && attackableTargets.Count > 1)
                {
                    SendMessage(2);
                }
                else if (attackableTargets.Count > 3)
                {
                    SendMessage(1);
                }
            }
        }

        protected float nextMessageTime;

        void SendMessage(int i)
        {
        }
    }

    public bool debug;
    /// <summary>
    /// Set by Create, one per group.
    /// </summary>
    public static TankAIManager manager0;
    public static TankAIManager manager1;

    /// <summary>
    /// allowThink gates decisions and allowAction gates the move and attack updates; target and
    /// state updates run regardless.
    /// </summary>
    public bool allowThink = true;
    public bool allowAction = true;
    private float actionTime = 0.1f;
    public int group;

    private float lastDecisionTime;
    private float lastActionTime;
    private float lastAreaScoreTime;
    private float lastTempAreaScoreTime;


    public List<AIState> aiStates = new List<AIState>();
    /// <summary>
    /// Holds every tank on the team, including those not driven by AI; area scoring groups these by
    /// area.
    /// </summary>
    public List<TankBase> groupTanks = new List<TankBase>();
    public List<SceneStragyPoint> stPoints = new List<SceneStragyPoint>();
    protected Dictionary<TankAIAreaManager.AIArea, List<TankBase>> areaTanks = new Dictionary<TankAIAreaManager.AIArea, List<TankBase>>();
    /// <summary>
    /// areaTempScore sums the samples; areaScore holds the last published totals that AIDecision
    /// reads.
    /// </summary>
    protected Dictionary<TankAIAreaManager.AIArea, float> areaTempScore = new Dictionary<TankAIAreaManager.AIArea, float>();
    protected Dictionary<TankAIAreaManager.AIArea, float> areaScore = new Dictionary<TankAIAreaManager.AIArea, float>();
    int aiIdx;
    int aiDecisionIdx;
    float updateStateTime = 3f;

    /// <summary>
    /// Creates manager1 before manager0; each one finishes its setup in its own Start.
    /// </summary>
    public static void Create()
    {
        manager1 = CreateAIManager(1);
        manager0 = CreateAIManager(0);
    }

    static TankAIManager CreateAIManager(int group)
    {
        GameObject go = new GameObject("AIManager" + group);
        TankAIManager manager = go.AddComponent<TankAIManager>();
        manager.group = group;

        return manager;
    }

    /// <summary>
    /// A team with no TankAIOnline tank destroys its manager object. The call returns, so the area
    /// dictionaries below are filled anyway.
    /// </summary>
    void Init()
    {
        List<BattlePlayer> players = BattlePlayerManager.GetTeamPlayers(group);

        for (int i = 0; i < players.Count; i++)
        {
            BattlePlayer player = players[i];
            if (player.playerTank is TankAIOnline)
            {
                AIState state = new AIState(player.playerTank as TankAIOnline, this);
                aiStates.Add(state);
            }
            groupTanks.Add(player.playerTank);
        }

        if (aiStates.Count == 0)
        {
            DestroyObject(gameObject);
        }
        else
        {
            SceneStragyPoint[] ssps = FindObjectsOfType<SceneStragyPoint>();
            stPoints.AddRange(ssps);
        }

        for(int i =0; i < TankAIAreaManager.instance.areas.Count; i++)
        {
            // Every area starts at 0 in both maps, so later lookups by area find a key.
            areaTempScore.Add(TankAIAreaManager.instance.areas[i], 0);
            areaScore.Add(TankAIAreaManager.instance.areas[i], 0);
        }
    }
    void Start()
    {
        Init();
    }

    /// <summary>
    /// AI work happens only while the level state is battling.
    /// </summary>
    void Update()
    {
        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling)
        {
            UpdateAIs();
        }
    }


    /// <summary>
    /// Every tenth of ai_areaAnalysis seconds it adds one score sample per area to areaTempScore.
    /// Every ai_areaAnalysis seconds it publishes the sums to areaScore and zeroes the samples, so
    /// a published score is roughly the sum of ten samples.
    /// </summary>
    private void UpdateAreaScore()
    {
        if (Time.time - lastTempAreaScoreTime > BattleEnv.instance.ai_areaAnalysis * 0.1f)
        {
            lastTempAreaScoreTime = Time.time;
             
            areaTanks.Clear();
            //计算坦克所在区域
            for (int j = 0; j < groupTanks.Count; j++)
            {
                TankBase tank = groupTanks[j];
                if (tank.IsAlive())
                {
                    TankAIAreaManager.AIArea area = tank.area;
                    if (!areaTanks.ContainsKey(area))
                    {
                        areaTanks.Add(area, new List<TankBase>());
                    }
                    areaTanks[area].Add(tank);
                }
            }

            for (int i = 0; i < TankAIAreaManager.instance.areas.Count; i++)
            {
                TankAIAreaManager.AIArea area = TankAIAreaManager.instance.areas[i];

                //计算各区域动态威胁
                float friendScore = 0;
                float enemyScore = 0;
                // Each tank present lowers the score by area_crowdedRank.
                float crowdedScore = area.tanks.Count * -1 * BattleEnv.instance.area_crowdedRank;
                float weightScore = 0;
                int enemyCount = area.GetEnemyCount(group.ToString());
                int friendCount = area.GetFriendCount(group.ToString());



                if (enemyCount > 0)
                {
                    enemyScore += (enemyCount * 1) ;                    //威胁
                }
                friendScore = friendCount * BattleEnv.instance.area_friendRank;      //鼓励

                if (enemyCount > 0)
                {
                    // Force ratio counts only when enemies are present; a ratio below 1 lowers the
                    // score.
                    weightScore = (area.GetForceRatio(group.ToString()) - 1 )* BattleEnv.instance.area_forceRank;             //赢面
                }

                enemyScore *= BattleEnv.instance.area_attackRank;

                float reward = area.attackableArea.Count * BattleEnv.instance.area_areaAttackScore;             //区域控制能力

                // Example with every rank set to 1: two reachable areas, a force ratio of 0.5, two
                // enemies, one friend and three tanks give 2 - 0.5 + 2 + 1 - 3 = 1.5.
                float final = (reward + weightScore + enemyScore + friendScore + crowdedScore);
                

                areaTempScore[area] += final;

            }


        }
        //计算区域威胁
        if (Time.time - lastAreaScoreTime > BattleEnv.instance.ai_areaAnalysis)
        {
            lastAreaScoreTime = Time.time;
            // The published map is rebuilt from the sample map's keys, so both maps keep the same
            // set of areas.
            areaScore.Clear();
            foreach (var k in areaTempScore.Keys)
            {
                areaScore[k] = areaTempScore[k];
            }
            // Zeroing goes through areaScore's keys, which now match, because assigning into a
            // dictionary while enumerating its own Keys can throw on some .NET runtimes.
            foreach (var k in areaScore.Keys)
            {
                areaTempScore[k] = 0;
            }
        }
    }


    /// <summary>
    /// Targets are refreshed for all AIs before any state update, then decisions run on their
    /// timer, then the actions run.
    /// </summary>
    void UpdateAIs()
    {
        for (int i = 0; i < aiStates.Count; i++)
        {
            AIState state = aiStates[i];
            // Every loop here processes only tanks that are both delegated to AI and alive.
            if (state.tank.delegated && state.tank.IsAlive())
            {
                state.UpdateTargetAvailable();
            }
        }

        UpdateAIState();


        // Decisions run at most once per ai_thinkTime seconds across all AIs of this group.
        if (allowThink && Time.time - lastDecisionTime > BattleEnv.instance.ai_thinkTime)
        {
            lastDecisionTime = Time.time;
            UpdateDecision();
        }

        if (allowAction)
            UpdateAIActions();
    }

    void UpdateAIState()
    {
        for (int i = 0; i < aiStates.Count; i++)
        {
            AIState state = aiStates[i];
            if (state.tank.delegated && state.tank.IsAlive())
            {
                state.Update();
            }
        }
    }

    void UpdateDecision()
    {
        for (int i = 0; i < aiStates.Count; i++)
        {
            AIState state = aiStates[i];
            if (state.tank.delegated && state.tank.IsAlive())
            {
                AIDecision.Decision(state);
            }
        }
    }


    /// <summary>
    /// Runs last, so move and attack act on the targets and destinations set earlier in the same
    /// frame.
    /// </summary>
    void UpdateAIActions()
    {
        for (int i = 0; i < aiStates.Count; i++)
        {
            AIState state = aiStates[i];
            if (state.tank.delegated && state.tank.IsAlive())
            {
                state.move.Update();
                state.attack.Update();
            }
        }
    }
}
