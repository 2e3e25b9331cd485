/*
 * Base behaviour for breakable scene props. Awake makes the collider solid and adds a
 * ColliderChecker. Collisions with a collider on the Tank or LockedTank layer, or one whose root
 * is on PlayerTank, go to the virtual OnCollisionTank. Subclasses override that hook and
 * OnCollisionBullet, and call Disable to stop further contact.
 */
using UnityEngine;

public class PresentationBase : MonoBehaviour
{
    public Collider col;
    protected float checkDist = 70;
    public string fxname;
    protected float checkTime = 0;
    private Camera camera;
    private ColliderChecker checker;

    public void Disable()
    {
        if (col)
        {
            col.enabled = false;
        }
        if (checker != null)
        {
            checker.disabled = true;
        }
    }

    public virtual void Awake()
    {

        col = gameObject.GetComponent<Collider>();
        if (col != null)
        {
            col.isTrigger = false;
        }
        camera = Camera.main;
        checker = gameObject.AddComponent<ColliderChecker>();
    }

    void OnCollisionEnter(Collision collision)
    {
        OnSceneObjectEnter(collision);
    }
    void OnSceneObjectEnter(Collision collision)
    {
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Tank") || collision.collider.gameObject.layer == LayerMask.NameToLayer("LockedTank") || collision.collider.transform.transform.root.gameObject.layer == LayerMask.NameToLayer("PlayerTank"))
        {
            OnCollisionTank(collision);
        }
    }
    public virtual void OnCollisionTank(Collision collision)
    {
        Disable();
    }
    protected void PlayEffect(Collision collision)
    {
        TankBase tank = collision.gameObject.GetComponent<TankBase>();
        // Reads TankBase from the colliding object and spawns the hit effect at this prop's
        // position only when that tank reports it is in sight.
        if (tank.IsInSight())
        {
            PoolObjectManager.SpawnEffect("new/scene_hit_01", transform.position);
        }
    }

    public virtual void OnCollisionBullet(GameObject colllision)
    {
        // A hit effect is spawned only when fxname differs from the empty string. The prop is then
        // deactivated, not destroyed.
        if (fxname != string.Empty)
        {
            PoolObjectManager.SpawnEffect(fxname, transform.position);
        }
        gameObject.SetActive(false);
    }
}
