/*
 * Breakable debris that turns its collider into a trigger and is destroyed, with a hit effect,
 * when a tank enters it or a bullet hits it. A MeshCollider is made convex first, since Unity only
 * supports triggers on convex mesh colliders.
 */
using UnityEngine;

//主场景的碎块
public class PresentationDebris : PresentationBase
{
    public override void Awake()
    {
        base.Awake();

        if (col != null)
        {
            if (col is MeshCollider)
            {
                MeshCollider mCollider = col as MeshCollider;
                mCollider.convex = true;
            }
            col.isTrigger = true;

        }
    }
    void OnTriggerEnter(Collider collider)
    {
        // Uses the same layer test as the base class collision check.
        if (collider.gameObject.layer == LayerMask.NameToLayer("Tank") || collider.gameObject.layer == LayerMask.NameToLayer("LockedTank") || collider.transform.transform.root.gameObject.layer == LayerMask.NameToLayer("PlayerTank"))
        {
            PoolObjectManager.SpawnEffect("new/scene_hit_01", transform.position);
            Destroy(gameObject);
        }
    }
    public override void OnCollisionBullet(GameObject collision)
    {
        //红外线武器也击碎墙体
        PoolObjectManager.SpawnEffect("new/scene_hit_01", transform.position);
        Destroy(gameObject);
    }
}
