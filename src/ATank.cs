/*
 * Base for a tank behaviour: it holds the tank's weapon list, per-type ammunition counts, child
 * parts, group tag, player id and state container, and implements the object, carrier and part
 * interfaces that other code uses. Hit points are read live from the Battle_TankDataManager and
 * are not stored here. Subclasses supply being hit, being alive and weapon readiness. Many
 * interface members here are empty or return fixed values, so any real behaviour comes from
 * subclasses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ATank : MonoBehaviour, IObject, IStateObject, IDestroyableObject, IAttackObject, ICarrier,IPart
{
    /// <summary>
    /// Ammunition count keyed by bullet type; AddBullets adds to an existing entry and creates one
    /// for a new type.
    /// </summary>
    public Dictionary<int, int> bullets = new Dictionary<int, int>();
    protected string tagName;
    public Battle_TankDataManager dataManager;
    protected IStateContainer state;
    protected List<IWeapon> weapons = new List<IWeapon>();

    public uint id;

    public Table.Tank data;
    protected TankDummy tankDummy;
    protected bool renderable = true;
    protected List<IPart> childParts = new List<IPart>();

    public ATank.OnHitCallback hitCallback;
    public ATank.OnAttackCallback fireCallback;
    public ATank.OnDeadCallback deadCallback;

    public uint matchGroupId;

    protected ATank()
    {
    }

    /// <summary>
    /// Reads the runtime HP attribute from dataManager on every access and casts it to int, so
    /// dataManager must be assigned before anything asks for HP or liveness.
    /// </summary>
    public int currentHP
    {
        get
        {
            return (int)this.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_Hp);
        }
    }

    /// <summary>
    /// Indexes at or past the end give null. A negative index is passed to the list indexer, which
    /// throws.
    /// </summary>
    public IWeapon GetWeapon(int i)
    {
        if (i >= this.weapons.Count)
        {
            return null;
        }
        return this.weapons[i];
    }

    public void AddWeapon(IWeapon w)
    {
        this.weapons.Add(w);
    }

    /// <summary>
    /// A repeated key adds to the stored count, so AddBullets(1, 5) followed by AddBullets(1, 3)
    /// leaves 8 for type 1.
    /// </summary>
    public void AddBullets(int k, int num)
    {
        if (this.bullets.ContainsKey(k))
            this.bullets[k] += num;
        else
            this.bullets[k] = num;
    }


    public void Show(bool b)
    {
    }

    public virtual void SetPosition(Vector3 pos)
    {
        base.transform.position = pos;
    }

    /// <summary>
    /// Destroys the whole GameObject, not only this component; Unity carries out the destruction at
    /// the end of the frame.
    /// </summary>
    public void Destroy()
    {
        if (this.gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    public void SetGroup(string group)
    {
        this.tagName = group;
    }

    public virtual string GetGroup()
    {
        return this.tagName;
    }

    public Transform GetTransform()
    {
        return base.transform;
    }

    public void Attack(IObject target)
    {
    }

    public uint GetPlayerID()
    {
        return this.id;
    }

    public int GetCurrentHP()
    {
        return this.currentHP;
    }

    public IStateContainer GetStateContainer()
    {
        return this.state;
    }

    public void SetStateContainer(IStateContainer state)
    {
        this.state = state;
    }

    public void OnDead()
    {
    }

    /// <summary>
    /// Prefers the fire position of weapon 0 and falls back to the tank's own transform when there
    /// are no weapons or that weapon has no fire position.
    /// </summary>
    public Transform GetAttackTransform()
    {
        if (this.weapons.Count == 0)
        {
            return base.transform;
        }
        if (this.GetWeapon(0).GetFirePos() == null)
        {
            return base.transform;
        }
        return this.GetWeapon(0).GetFirePos();
    }


    public void SetPlayerID(uint id)
    {
        this.id = id;
    }

    public virtual void Activate()
    {
    }

    /// <summary>
    /// Counts as visible when there is no local TankPlayer, when the local player is dead, or when
    /// the tank is renderable; IsInSight checks only the last of these.
    /// </summary>
    public bool IsVisible()
    {
        return TankPlayer.instance == null || !TankPlayer.instance.IsAlive() || this.renderable;
    }

    public bool IsInSight()
    {
        return this.renderable;
    }

    public virtual Transform GetDummy(string name)
    {
        return null;
    }

    public void Init()
    {
    }

    public void UpdateParameters()
    {
    }

    public void Update()
    {
    }

    public abstract void OnHit(int val, IAttackObject attacker);
    public abstract bool IsAlive();

    public void SetParent(IPart part)
    {
    }

    public void SetChildPart(IPart part)
    {
        this.childParts.Add(part);
    }

    public IPart GetParent()
    {
        return null;
    }

    /// <summary>
    /// Returns the first part of the type in the order the parts were added, or null when there is
    /// none.
    /// </summary>
    public IPart GetChildPart(TankPartEnum type)
    {
        for (int i = 0; i < this.childParts.Count; i++)
        {
            IPart childPart = this.childParts[i];
            if (childPart.GetPartType() == type)
            {
                return childPart;
            }
        }
        return null;
    }

    public TankPartEnum GetPartType()
    {
        return default(TankPartEnum);
    }

    public  void SetType(TankPartEnum type)
    {
    }

    public void SetTransform(Transform t)
    {
    }

    public void FixedUpdate()
    {
    }



    public bool IsFixedUpdate()
    {
        return false;
    }

    public void LateUpdate()
    {
    }

    public void OnDestroy()
    {
    }


    public void Broke(bool b)
    {
    }

    /// <summary>
    /// Parameterless notifications; TankBase invokes the hit callback on HP loss and the dead
    /// callback when the tank dies.
    /// </summary>
    public delegate void OnHitCallback();

    public delegate void OnAttackCallback();

    public delegate void OnDeadCallback();



    /// <summary>
    /// Reports whether weapon i may fire; each subclass decides.
    /// </summary>
    public abstract bool CanWeaponFire(int i);
}
