/*
 * Concrete tank behaviour covering setup, per-frame updates, hit points, death and revival. Start
 * reads dimensions and dummies from the model. Activate then loads the player record and component
 * weights, builds the turret weapon and ammunition, and assembles the motor, gun, turret and radio
 * parts; the movement, speed and firing methods depend on that step. Update, FixedUpdate and
 * LateUpdate drive the weapon and the parts each frame, and LateUpdate turns HP changes read from
 * the data manager into UI and callback events. Death disables every behaviour, frees the
 * rigidbody and hides the object after a delay, and revival restores HP and components through a
 * timed coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TankBase : ATank
{
    /// <summary>
    /// Coarse behaviour state held in stateBase.
    /// </summary>
    public enum State
    {
        kMove,
        kAttack,
        kIdle,
        kTurn,
        kTurnStop
    }

    /// <summary>
    /// World position the tank started from.
    /// </summary>
    public Vector3 originPos;

    public Transform dummy_paoguan;

    public Transform dummy_yanwu;

    public TankAIAreaManager.AIArea area;

    public Transform dummy_paota;

    private Transform dummy_hit;

    public bool isPlayer;

    public int m_teamID;

    public int maxHP;

    public UITank tankUI;

    public TankNetPosSync posSync;

    /// <summary>
    /// Cache of every MonoBehaviour on this object, refilled on each disable or enable pass.
    /// </summary>
    protected MonoBehaviour[] comps;

    public MeshRenderer[] bodyRenderers;

    public int currentBulletType;

    private Vector3 dest;

    public ITurret turret;

    public IObjectVisual visual;

    public byte ai_type;

    public uint ai_instance_id;

    public bool isAI;

    public float tankLength;

    public float tankWidth;

    public float tankHeight;

    /// <summary>
    /// Local rotation that OnRevive restores.
    /// </summary>
    public Vector3 m_birthRotVec;

    public PigeonCoopToolkit.Effects.Trails.Trail m_lvdaiTrail1;

    public PigeonCoopToolkit.Effects.Trails.Trail m_lvdaiTrail2;

    public bool fireExposed;
    /// <summary>
    /// Initial value is float.MaxValue.
    /// </summary>
    private float fireExposedEndTime = float.MaxValue;

    protected BoxCollider bodyCollider;
    protected int coin;
    public BattlePlayer player;
    private List<GameObject> wheels = new List<GameObject>();
    protected float _lastFireEffTime;

    /// <summary>
    /// Entries are set to null on destroy.
    /// </summary>
    private List<Material> outlineMats = new List<Material>();

    /// <summary>
    /// Copy of transform.forward taken at the start of each Update and read by GetMoveDir.
    /// </summary>
    public Vector3 forward;

    protected TankViewManager _view;
    /// <summary>
    /// Lazily filled by GetParticles.
    /// </summary>
    protected ParticleSystem[] paricles;
    protected Table.TankComponentBody bodyData;
    protected Table.TankComponentEngine engineData;
    protected Table.TankComponentTurret turretData;
    protected Table.TankComponentTrack trackData;
    protected Table.TankComponentGun gunData;
    /// <summary>
    /// Sum of the five component weights computed by SetWeight.
    /// </summary>
    public float weight;
    public TankBase.State stateBase;
    public TankPart_Gun part_gun;
    public TankPart_Turret part_turret;
    public TankPart_Radio part_radio;
    protected Collider[] colliders;
    public float lastHitTime;
    private bool outline;
    /// <summary>
    /// Most recent tank passed to SetHP; GetLastAttacker returns it only while it is still alive.
    /// </summary>
    protected TankBase lastAttacker;
    protected float lastValidRotX;
    protected float lastValidRotZ;
    /// <summary>
    /// HP seen at the end of the previous LateUpdate; comparing it with currentHP is how HP changes
    /// are detected.
    /// </summary>
    protected int lastHP;
    public TankParts tankParts;
    public TankPart_Motor motor;

    /// <summary>
    /// Also points the UI at this tank, so ui must not be null.
    /// </summary>
    public virtual void SetUI(UITank ui)
    {
        this.tankUI = ui;
        this.tankUI.SetTarget(this);
    }

    public TankBase()
    {
    }

    /// <summary>
    /// Negates the cached forward when the motor is in reverse, so a reversing tank reports the
    /// direction it actually travels.
    /// </summary>
    public virtual Vector3 GetMoveDir()
    {
        if (this.motor != null)
        {
            if (this.motor.reverse)
            {
                return -this.forward;
            }
            else
            {
                return this.forward;
            }
        }
        else
        {
            return this.forward;
        }
    }

    public float lastFireEffTime
    {
        get
        {
            return this._lastFireEffTime;
        }
        set
        {
            this._lastFireEffTime = value;
        }
    }

    /// <summary>
    /// Takes its horizontal position from the turret dummy and its height from the gun-barrel
    /// dummy; both dummies are assigned in Start.
    /// </summary>
    public Vector3 turretPos
    {
        get
        {
            Vector3 position = this.dummy_paota.position;
            position.y = this.dummy_paoguan.position.y;
            return position;
        }
    }

    public virtual void OnDestoryEnemy()
    {
    }

    public void SetArea(TankAIAreaManager.AIArea area)
    {
        this.area = area;
    }

    /// <summary>
    /// Collision events are passed to the motor part and are dropped until Assemble has created it.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (this.motor != null)
        {
            this.motor.OnCollisionEnter(collision);
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (this.motor != null)
        {
            this.motor.OnCollisionExit(collision);
        }
    }


    /// <summary>
    /// Renderers, particles and track trails change only when the flag actually changes, but the UI
    /// is told b on every call. Particle systems are stopped or played together with their
    /// children.
    /// </summary>
    public virtual void SetRenderable(bool b)
    {
        if (this.renderable != b)
        {
            this.renderable = b;
            int i;
            if (GetBodyRenderers() != null)
            {
                for (i = 0; i < this.bodyRenderers.Length; i++)
                {
                    if (this.bodyRenderers[i] != null)
                    {
                        this.bodyRenderers[i].enabled = b;
                    }
                }
            }
            ParticleSystem[] particles = this.GetParticles();
            for (int j = 0; j < particles.Length; j++)
            {
                if (particles[j] != null)
                {
                    if (!b)
                    {
                        particles[j].Stop(true);
                    }
                    else
                    {
                        particles[j].Play(true);
                    }
                }
            }
            if (this.motor != null)
            {
                this.motor.EnableTrackTrails(b);
            }
        }
        if (this.tankUI != null)
        {
            this.tankUI.Show(b);
        }
    }

    /// <summary>
    /// "d_paota" is answered from the field Start fills. Any other name is looked up in the
    /// TankDummy component, fetched on first use; a missing name returns null.
    /// </summary>
    public override Transform GetDummy(string name)
    {
        if (name == "d_paota")
        {
            return dummy_paota;
        }

        if (this.tankDummy == null)
        {
            this.tankDummy = base.GetComponent<TankDummy>();
        }
        if (this.tankDummy.GetDummys().ContainsKey(name))
        {
            return this.tankDummy.GetDummys()[name];
        }
        return null;
    }

    /// <summary>
    /// Filled on first use from all child mesh renderers; Activate also refills it.
    /// </summary>
    public MeshRenderer[] GetBodyRenderers()
    {
        if (this.bodyRenderers == null)
        {
            this.bodyRenderers = base.gameObject.GetComponentsInChildren<MeshRenderer>();
        }
        return this.bodyRenderers;
    }

    public ParticleSystem[] GetParticles()
    {
        if (this.paricles == null)
        {
            this.paricles = base.GetComponentsInChildren<ParticleSystem>();
        }
        return this.paricles;
    }

    /// <summary>
    /// Looked up once and cached; if the lookup returns null it is tried again on the next call.
    /// </summary>
    public Transform GetDummyHit()
    {
        if (this.dummy_hit == null)
        {
            this.dummy_hit = this.GetDummy("d_hit");
        }
        return this.dummy_hit;
    }

    /// <summary>
    /// The first BoxCollider in the hierarchy, cached after the first lookup that finds one.
    /// </summary>
    public BoxCollider GetCollider()
    {
        if (this.bodyCollider == null)
        {
            this.bodyCollider = base.GetComponentInChildren<BoxCollider>();
        }
        return this.bodyCollider;
    }

    public virtual Vector3 GetDir()
    {
        return base.transform.forward;
    }

    /// <summary>
    /// Linear projection along GetDir; for example speed 5, time 2 and forward (0,0,1) from the
    /// origin give (0,0,10). The result is also stored in dest.
    /// </summary>
    public Vector3 GetDest(float time)
    {
        this.dest = this.GetDir() * this.GetCurrentSpeed() * time + base.transform.position;
        return this.dest;
    }

    /// <summary>
    /// Divides motor speed by 3.6 and raises it to at least 1; motor speed 36 gives 10, so t = 2
    /// puts the tank 20 units along GetMoveDir. The floor of 1 means a stopped tank is still
    /// predicted to move.
    /// </summary>
    public virtual Vector3 GetFuturePos(float t)
    {
        float speed = this.motor.GetCurrentSpeed() / 3.6f;
        if (speed < 1f)
        {
            speed = 1f;
        }
        return base.transform.position + speed * t * this.GetMoveDir();
    }

    /// <summary>
    /// Uses the motor with no null check, so this and IsMoving need Assemble to have run.
    /// </summary>
    public virtual float GetCurrentSpeed()
    {
        return this.motor.GetCurrentSpeed();
    }

    public bool IsMoving()
    {
        return this.motor.GetCurrentSpeed() > 1f;
    }

    public void SetData(Table.Tank data)
    {
        this.data = data;
    }
    /// <summary>
    /// Needs data set through SetData and player set by Activate. The weights of body, engine,
    /// turret, track and gun are summed and mass is weight × 0.001, so a total of 40000 gives a
    /// rigidbody mass of 40.
    /// </summary>
    protected void SetWeight()
    {
        this.bodyData = Table.TankComponentBody.Get(this.data.BodyID);
        this.engineData = Table.TankComponentEngine.Get((uint)this.player.basic.EngineID);
        this.turretData = Table.TankComponentTurret.Get((uint)this.player.basic.TurretID);
        this.trackData = Table.TankComponentTrack.Get((uint)this.player.basic.TrackID);
        this.gunData = Table.TankComponentGun.Get((uint)this.player.basic.GunID);
        this.weight = (float)(this.bodyData.Weight + this.engineData.Weight + this.turretData.Weight + this.trackData.Weight + this.gunData.Weight);

        this.GetComponent<Rigidbody>().mass = this.weight * 0.001f;
    }

    /// <summary>
    /// Resolves the turret and gun dummies that turretPos needs. Except for tank type 11 it also
    /// collects every mesh whose object name contains "chelun" and adds DestroyObj to the dead
    /// callbacks.
    /// </summary>
    public virtual void Start()
    {
        this.tankParts = base.GetComponent<TankParts>();
        this.dummy_paota = this.tankParts.paota.transform;

        this.dummy_paoguan = GetDummy("d_paoguan");

        if (this.data.Type != 11u)
        {
            MeshFilter[] meshFilters = base.gameObject.GetComponentsInChildren<MeshFilter>();
            MeshFilter[] array = meshFilters;
            for (int i = 0; i < array.Length; i++)
            {
                MeshFilter meshFilter = array[i];
                GameObject item = meshFilter.gameObject;
                if (item.name.Contains("chelun"))
                {
                    this.wheels.Add(item);
                }
            }
            this.deadCallback = (ATank.OnDeadCallback)Delegate.Combine(this.deadCallback, new ATank.OnDeadCallback(this.DestroyObj));
        }
        // Height is body collider height, plus half the track collider height, plus the turret
        // collider height; 2 + 1 × 0.5 + 1.5 gives 4. Without a box collider, fixed sizes of 8 × 4
        // × 5 are used.
        BoxCollider boxCollider = this.GetCollider();
        if (boxCollider != null)
        {
            this.tankLength = boxCollider.size.z;
            this.tankWidth = boxCollider.size.x;
            this.tankHeight = boxCollider.size.y + this.tankParts.lvdai.GetComponent<BoxCollider>().size.y * 0.5f + this.tankParts.paota.GetComponent<BoxCollider>().size.y;
        }
        else
        {
            this.tankLength = 8f;
            this.tankWidth = 4f;
            this.tankHeight = 5f;
        }
    }

    public void InitTank()
    {
    }

    public void DestroyObj()
    {
    }

    public void OnAddTankItem(uint itemID)
    {

    }

    public virtual void ActiveRigidBody(bool b)
    {
        if (this.motor != null)
            this.motor.ActiveRigidbody(b);
    }

    /// <summary>
    /// Order matters: the player must be loaded before SetWeight and InitWeapon read it, and
    /// Assemble must create the parts before the part lookups. lastHP is taken last so the first
    /// LateUpdate does not report a change. Every collider then gets the shared tank physics
    /// material.
    /// </summary>
    public override void Activate()
    {
        this.player = BattlePlayerManager.GetPlayer(this.GetPlayerID());
        this.SetWeight();
        this.bodyRenderers = base.gameObject.GetComponentsInChildren<MeshRenderer>();
        this.colliders = base.gameObject.GetComponentsInChildren<Collider>();
       
        this.posSync = base.GetComponent<TankNetPosSync>();
        this.InitWeapon();
        this.InitState();
        this.Assemble();
        this.part_gun = this.GetChildPart(TankPartEnum.gun) as TankPart_Gun;
        this.part_turret = this.GetChildPart(TankPartEnum.turret) as TankPart_Turret;
        this.part_radio = this.GetChildPart(TankPartEnum.radio) as TankPart_Radio;
        this.lastHP = this.currentHP;

        int i = 0;
        while (i < this.colliders.Length)
        {
            this.colliders[i].sharedMaterial = BattleEnv.instance.tankPhysics;
            i++;
        }
    }


    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public TankViewManager view
    {
        get
        {
            if (this._view == null)
            {
                this._view = new TankViewManager(this);
            }
            return this._view;
        }
    }

    /// <summary>
    /// Reads through the player's own tank record, not this instance's dataManager.
    /// </summary>
    public uint GetGunCaliber()
    {
        return player.playerTank.dataManager.GetGunCaliber();
    }
    protected void InitState()
    {
        this.SetStateContainer(new AStateContainer());
    }

    /// <summary>
    /// The turret is added first, so it is weapon 0. Bullet entries with the same type are summed.
    /// </summary>
    protected virtual void InitWeapon()
    {
            this.turret = new NormalTurret(this);
        this.AddWeapon(this.turret);
        for (int i = 0; i < this.player.pro.bullet.Count; i++)
        {
            Struct.BattleBullet b = this.player.pro.bullet[i];
            this.AddBullets(b.type, b.num);
        }
        this.currentBulletType = this.player.pro.bulletType;
        int runningFireNum = (int)this.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletNum);
        // Burst fire is set up only when the load count is non-zero.
        if (runningFireNum != 0)
        {
            // Integer division: a stored remainder below 100 (and above -100) takes this branch.
            // The burst is the smaller of the load count and the stock of the current type, e.g.
            // load 3 with 10 rounds gives 3 and with 2 rounds gives 2. The stock lookup throws if
            // the current type has no entry.
            if (player.pro.LoadBulletNumRemain / 100 == 0)
            {
                int num = (this.bullets[this.currentBulletType] >= (int)this.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletNum)) ? ((int)this.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletNum)) : this.bullets[this.currentBulletType];
                float time = this.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletSpeed);
                this.turret.SetRunningFire(runningFireNum, num, time);
                this.GetWeapon(0).SetCD(dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletSpeed));
            }
            else
            {
                // A remainder of 250 resumes a burst of 2, using the load CD rather than the load
                // speed.
                this.turret.SetRunningFire(runningFireNum, this.player.pro.LoadBulletNumRemain / 100, dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletCD));
                this.GetWeapon(0).SetCD(dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletCD));
            }
        }
    }

    /// <summary>
    /// Weapon and visual updates run only while battling and alive, but parts and the view update
    /// whenever the tank is alive. The visual is told idle only when speed is exactly 0.
    /// </summary>
    protected virtual void Update()
    {
        this.forward = transform.forward;
        if (LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling && this.IsAlive())
        {
            if (this.weapons.Count > 0)
            {
                this.GetWeapon(0).Update();
                this.OnCanFire(this.GetWeapon(0).CanFire());
            }
            if (this.visual != null)
            {
                if (this.GetCurrentSpeed() == 0f)
                {
                    this.visual.OnIdle();
                }
                else
                {
                    this.visual.OnMove();
                }
            }
        }
        if (this.IsAlive())
        {
            for (int i = 0; i < this.childParts.Count; i++)
            {
                IPart childPart = this.childParts[i];
                childPart.UpdateParameters();
                childPart.Update();
            }
            this.view.Update();
        }
    }

    protected virtual void OnCanFire(bool b)
    {
    }

    /// <summary>
    /// Float division, so a maxHP of 0 gives Infinity or NaN instead of throwing.
    /// </summary>
    public float GetHealth()
    {
        return (float)this.currentHP / (float)this.maxHP;
    }

    /// <summary>
    /// Only a negative change fires the hit callback; gains are ignored here.
    /// </summary>
    public virtual void OnChangeHP(int val, bool buf = false)
    {
        if (val < 0 && this.hitCallback != null)//受到伤害
        {
            this.hitCallback();
        }
    }

    protected virtual void SetHitBy(TankBase tb)
    {
        lastAttacker = tb;
    }

    /// <summary>
    /// Writes d as the runtime HP, then destroys the damage-smoke instance under d_hit, found by
    /// the effect name plus the "(Clone)" suffix Unity gives instantiated copies. It needs a
    /// TankNormalEffect entry for the tank type. Events for the change come later from LateUpdate.
    /// </summary>
    public virtual void SetHP(int d, TankBase attacker = null)
    {
        lastHitTime = Time.time;
        if (attacker != null)
        {
            this.SetHitBy(attacker);
        }
        this.dataManager.UpdateRuntimeData(TankAttrEnum.TANK_PRO_Hp, (long)d);
        Table.TankNormalEffect tankNormalEffect = Table.TankNormalEffect.Get(this.data.Type.ToString());
        string value = Table.Effect.datas[tankNormalEffect.ShouShangYanWu].EffectName;
        Transform dummy = this.GetDummy("d_hit");
        if (dummy != null)
        {
            Transform transform = dummy.Find(value + "(Clone)");
            if (transform != null)
            {
                UnityEngine.Object.DestroyImmediate(transform.gameObject);
            }
        }
        this.UpdateBloodUI();
    }

    public virtual void UpdateBloodUI()
    {
    }

    public void DestroyUI()
    {
        if (this.tankUI != null)
        {
            Destroy(this.tankUI.gameObject);
            this.tankUI = null;
        }
    }

    /// <summary>
    /// The resource user is released only when a UI exists.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (this.tankUI != null)
        {
            ResManager.RemoveUser(this);
            Destroy(this.tankUI.gameObject);
        }
        if (this.outlineMats != null)
        {
            for (int i = 0; i < this.outlineMats.Count; i++)
            {
                this.outlineMats[i] = null;
            }
        }
    }

    public bool IsBulletRemains()
    {
        int num = this.BulletRemain(this.currentBulletType);
        return num > 0;
    }

    /// <summary>
    /// Aims the turret along the direction from TankFireControl before telling it to fire.
    /// </summary>
    public virtual void Fire()
    {
        turret.SetFireDir(TankFireControl.GetFireDir(this));
        turret.Fire(true);
    }

    public virtual Vector3 GetAttackDirToTargetHitTrans()
    {
        return TankFireControl.GetFireDir(this);
    }

    /// <summary>
    /// Needs colliders filled by Activate. Moves the root, every collider and the first collider
    /// under the motor's spring object to the named layer.
    /// </summary>
    public void ChangeLayer(string name)
    {
        int num = LayerMask.NameToLayer(name);
        if (base.gameObject.layer != num)
        {
            base.gameObject.layer = num;
        }
        for (int i = 0; i < this.colliders.Length; i++)
        {
            colliders[i].gameObject.layer = num;
        }
        if (this.motor != null && this.motor.springObject != null)
        {
            Collider componentInChildren = this.motor.springObject.GetComponentInChildren<Collider>();
            if (componentInChildren != null)
            {
                componentInChildren.gameObject.layer = num;
            }
        }
    }

    public void SetOutline(bool b = false)
    {
    }


    /// <summary>
    /// GetComponents returns this TankBase as well, so its own Update, LateUpdate and FixedUpdate
    /// stop too.
    /// </summary>
    public void DisableAllComponents()
    {
        this.comps = base.GetComponents<MonoBehaviour>();
        for (int i = 0; i < this.comps.Length; i++)
        {
            this.comps[i].enabled = false;
        }
    }

    public void EnableAllComponents()
    {
        this.comps = base.GetComponents<MonoBehaviour>();
        MonoBehaviour[] array = this.comps;
        for (int i = 0; i < array.Length; i++)
        {
            MonoBehaviour monoBehaviour = array[i];
            monoBehaviour.enabled = true;
        }
    }

    /// <summary>
    /// The hard-coded child path must exist for the death effect to spawn. The smoke is parented
    /// just behind the origin, the body material is darkened to grey 0.12, and the hull is tilted
    /// at random, up to ±5° around x and ±10° around z.
    /// </summary>
    public void PlayDead()
    {
        if (this.IsInSight())
        {   
            Transform transform = base.transform.FindChild("tank/root/d_000");
            if (transform != null)
            {
                PoolTankEffectSpawner.SpawnEffect(this, TankEffectType.dead, transform.position, base.transform.rotation);
            }
            GameObject gameObject = Common.GenerateResource("Effect/new/tankDestroySmoke", ObjectState.State.Normal);
            gameObject.transform.parent = base.transform;
            gameObject.transform.localPosition = new Vector3(0f, 0f, -0.1f);
            Color color = new Color(0.12f, 0.12f, 0.12f);
            this.tankParts.GetBodyMaterial().color = color;
            tankParts.cheshen.transform.localEulerAngles = new Vector3(UnityEngine.Random.Range(-5f, 5f), 0, UnityEngine.Random.Range(-10f, 10f));
        }
    }

    /// <summary>
    /// Unity's null check also treats a destroyed attacker as null.
    /// </summary>
    public TankBase GetLastAttacker()
    {
        if (this.lastAttacker != null && this.lastAttacker.IsAlive())
        {
            return this.lastAttacker;
        }
        return null;
    }

    /// <summary>
    /// Forcing renderable before PlayDead makes IsInSight true, so the death effects always play.
    /// DisableAllComponents stops this script's per-frame methods, then callbacks and part teardown
    /// run. The rigidbody is freed with drag 2, and AI tanks lose 90% of their mass.
    /// </summary>
    public virtual void OnDead()
    {
        this.SetHP(0, null);
        if (this.tankUI != null && this.lastHP != 0)
        {
            this.tankUI.ShowHPChange(-this.lastHP);
        }
        if (!this.renderable)
        {
            this.SetRenderable(true);
        }
        this.PlayDead();
        BattleSoundManager.PlayDestroySound(this, base.transform.position);
        IObjectVisual component = base.GetComponent<IObjectVisual>();
        if (component != null)
        {
            component.OnDead();
        }
        this.DisableAllComponents();
        NavMeshAgent component2 = base.gameObject.GetComponent<NavMeshAgent>();
        if (component2 != null)
        {
            component2.enabled = false;
        }
        if (this.m_lvdaiTrail1 != null)
        {
            this.m_lvdaiTrail1.ClearSystem(false);
            this.m_lvdaiTrail1.gameObject.SetActive(false);
        }
        if (this.m_lvdaiTrail2 != null)
        {
            this.m_lvdaiTrail2.ClearSystem(false);
            this.m_lvdaiTrail2.gameObject.SetActive(false);
        }
        if (this.deadCallback != null)
        {
            this.deadCallback();
        }
        for (int i = 0; i < this.childParts.Count; i++)
        {
            IPart childPart = this.childParts[i];
            childPart.OnDestroy();
        }
        Rigidbody component3 = base.GetComponent<Rigidbody>();
        if (!this.isPlayer)
        {
            component3.mass *= 0.1f;
        }
        component3.drag = 2f;
        component3.angularDrag = 2f;
        component3.isKinematic = false;
        component3.constraints = RigidbodyConstraints.None;
        // The coroutine is hosted by the level manager rather than by this tank.
        LevelManagerBase.instance.StartCoroutine(this.Hide());
    }

    /// <summary>
    /// After 4 seconds the UI and the whole tank object are deactivated.
    /// </summary>
    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(4f);
        if (this.tankUI != null)
        {
            this.tankUI.gameObject.SetActive(false);
        }
        base.gameObject.SetActive(false);
        yield break;
    }

    /// <summary>
    /// Restores the birth rotation, zeroes the rotation of the "tank" child, then finishes on a
    /// timer through ReviveDone.
    /// </summary>
    public virtual void OnRevive()
    {
        base.transform.localEulerAngles = this.m_birthRotVec;
        base.transform.FindChild("tank").localEulerAngles = Vector3.zero;
        base.StartCoroutine(this.ReviveDone());
    }

    /// <summary>
    /// Only parts that report IsFixedUpdate are stepped, and only while alive.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.IsAlive())
        {
            for (int i = 0; i < this.childParts.Count; i++)
            {
                IPart childPart = this.childParts[i];
                if (childPart.IsFixedUpdate())
                {
                    childPart.FixedUpdate();
                }
            }
        }
    }

    /// <summary>
    /// After 0.5 s HP is written as maxHP × 100, so 500 becomes 50000. The player triggers a relive
    /// event, while AI tanks get their NavMeshAgent back. Behaviours are then re-enabled, and the
    /// track trails restart 1.5 s later.
    /// </summary>
    private IEnumerator ReviveDone()
    {
        yield return new WaitForSeconds(0.5f);
        this.SetHP(this.maxHP * 100, null);
        if (this.isPlayer)
        {
            LevelManagerBase.instance.OnBattleEvent(GameEventType.SystemRelive, null);
        }
        else
        {
            NavMeshAgent Nav = base.gameObject.GetComponent<NavMeshAgent>();

            if (Nav != null)
            {
                Nav.enabled = true;
            }
        }

        this.EnableAllComponents();
        IObjectVisual visual = base.GetComponent<IObjectVisual>();
        if (visual != null)
        {
            visual.OnBirth();
        }
        yield return new WaitForSeconds(1.5f);
        if (this.m_lvdaiTrail1 != null)
        {
            this.m_lvdaiTrail1.gameObject.SetActive(true);
            this.m_lvdaiTrail1.ClearSystem(true);
            this.m_lvdaiTrail1.OnInitStartEmit();
        }
        if (this.m_lvdaiTrail2 != null)
        {
            this.m_lvdaiTrail2.gameObject.SetActive(true);
            this.m_lvdaiTrail2.ClearSystem(true);
            this.m_lvdaiTrail2.OnInitStartEmit();
        }
        yield break;
    }

    private int aliveFrame;
    private bool b_Alive = true;
    /// <summary>
    /// Recomputes currentHP &gt; 0 whenever the frame count differs from aliveFrame, and otherwise
    /// returns the stored flag.
    /// </summary>
    public override bool IsAlive()
    {
        if (Time.frameCount != this.aliveFrame)
        {
            this.b_Alive = this.currentHP > 0;
        }
        return this.b_Alive;
    }

    /// <summary>
    /// A type with no entry counts as 0.
    /// </summary>
    public int BulletRemain(int id)
    {
        if (this.bullets.ContainsKey(id))
        {
            return this.bullets[id];
        }
        return 0;
    }

    /// <summary>
    /// Totals every type, not only the current one.
    /// </summary>
    public int CurrentBulletRemain()
    {
        int num = 0;
        foreach (int current in this.bullets.Values)
        {
            num += current;
        }
        return num;
    }

    /// <summary>
    /// Only forwards the change to OnChangeHP, which fires the hit callback on a loss; HP itself is
    /// not changed here.
    /// </summary>
    public override void OnHit(int val, IAttackObject attacker)
    {
        this.OnChangeHP(val);
    }

    public override bool CanWeaponFire(int i)
    {
        return false;
    }


    /// <summary>
    /// Going from 100 to 70 gives -30: the blood UI is refreshed, OnChangeHP gets -30 and the UI
    /// shows -30. Gains refresh the UI but are not shown. lastHP is then updated before the parts
    /// run LateUpdate.
    /// </summary>
    private void LateUpdate()
    {
        if (this.currentHP != this.lastHP)
        {
            this.UpdateBloodUI();
            this.OnChangeHP(this.currentHP - this.lastHP);
            int num = this.currentHP - this.lastHP;
            if (num < 0 && this.tankUI != null)
            {
                this.tankUI.ShowHPChange(num);
            }
        }
        this.lastHP = this.currentHP;
        for (int i = 0; i < this.childParts.Count; i++)
        {
            IPart childPart = this.childParts[i];
            childPart.LateUpdate();
        }
    }

    /// <summary>
    /// The parts are created as motor, gun, turret (linked to the gun) and radio. Init is called on
    /// each only after all have been added, so a part can find its siblings during Init.
    /// </summary>
    protected virtual void Assemble()
    {
        this.motor = new TankPart_Motor(base.transform, this);
        this.SetChildPart(motor);
        TankPart_Gun tgun = new TankPart_Gun(tankParts.paoguan.transform, this);
        this.SetChildPart(tgun);
        TankPart_Turret t = new TankPart_Turret(tankParts.paota.transform, this);
        t.gun = tgun;
        this.SetChildPart(t);
        TankPart_Radio r = new TankPart_Radio(base.transform, this);
        this.SetChildPart(r);
        for (int i = 0; i < childParts.Count; i++)
        {
            IPart part = childParts[i];
            part.Init();
        }
    }

    /// <summary>
    /// Sorts a point into zones 3 to 5 relative to the hull: 3 when it is ahead and within 45° of
    /// forward, 5 when it is behind and within 45° of backward, and 4 otherwise. Left and right
    /// both give 4. A point straight behind gives 2 + 3 = 5.
    /// </summary>
    public int GetArea(Vector3 pos)
    {
        int num = 0;
        Vector3 vector = base.transform.InverseTransformPoint(pos);
        Vector3 to = pos - this.transform.position;
        to.y = 0f;
        float num2;
        if (vector.z > 0f)
        {
            num2 = Vector3.Angle(base.transform.forward, to);
            if (num2 <= 45f)
            {
                num = 0;
            }
            else
            {
                if (vector.x < 0f)
                {
                    num = 1;
                }
                else
                {
                    num = 1;
                }
            }
        }
        else
        {
            num2 = Vector3.Angle(-base.transform.forward, to);
            if (num2 < 45f)
            {
                num = 2;
            }
            else
            {
                if (vector.x < 0f)
                {
                    num = 1;
                }
                else
                {
                    num = 1;
                }
            }
        }
        num += 3;
        return num;
    }
}
