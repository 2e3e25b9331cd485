/*
 * Tree that falls when a PlayerTank- or Tank-layer collider enters its trigger, passing that
 * collider's root object. The triggered flag makes this happen once.
 */
using UnityEngine;

public class PresentationTree : PresentationDown
{
    protected bool triggered;

    void OnTriggerEnter(Collider other)
    {
        if (triggered)
        {
            return;
        }
        if (other.gameObject.layer == LayerMask.NameToLayer("PlayerTank") | other.gameObject.layer == LayerMask.NameToLayer("Tank"))
        {
            OnCollisionTank(other.transform.root.gameObject);
            triggered = true;
        }
    }
}
