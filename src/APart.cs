/*
 * Base class for tank parts: each part holds a type tag, a parent link, a list of child parts and
 * a Unity Transform. Subclasses supply Update and UpdateParameters, and may override the Init,
 * FixedUpdate, LateUpdate, OnDestroy and Broke hooks. Parts form a tree through SetParent and
 * SetChildPart, which are independent of each other, so linking in both directions needs both
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

//零件基类
public abstract class APart : IPart
{
    //零件类型
    protected TankPartEnum type;
    //父亲引用
    protected IPart parent;
    //儿子列表
    protected List<IPart> children;
    //零件Unity引用
    protected Transform transform;
    //零件是否需要FixedUpdate
    protected bool fixedUpdate;

    public bool broken;

    public abstract void Update();

    public abstract void UpdateParameters();

    public APart(Transform t, IPart parent)
    {
        // The list is created before the setters run, so SetChildPart never meets a null list.
        children = new List<IPart>();

        SetTransform(t);
        SetParent(parent);
    }

    public void SetParent(IPart part)
    {
        parent = part;
    }

    public void SetChildPart(IPart part)
    {
        children.Add(part);
    }

    public IPart GetParent()
    {
        return parent;
    }

    /// <summary>
    /// Returns the first child whose type matches, or null when none does.
    /// </summary>
    public IPart GetChildPart(TankPartEnum type)
    {
        for (int i = 0; i < children.Count; i++)
        {
            IPart part = children[i];
            if (part.GetPartType() == type)
            {
                return part;
            }
        }
        return null;
    }

    public TankPartEnum GetPartType()
    {
        return type;
    }

    public void SetType(TankPartEnum type)
    {
        this.type = type;
    }

    public virtual void Init()
    {
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public void SetTransform(Transform t)
    {
        transform = t;
    }

    public virtual void FixedUpdate()
    {
    }

    public bool IsFixedUpdate()
    {
        return fixedUpdate;
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void Broke(bool b)
    {
        broken = b;
    }
}
