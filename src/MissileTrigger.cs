/*
 * When this trigger touches an object tagged "Debris", passes this game object to that object's
 * PresentationBase collision handler, if it has one.
 */
using UnityEngine;

public class MissileTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Debris")
        {
            PresentationBase presentation = other.gameObject.GetComponent<PresentationBase>();
            if (presentation != null)
            {
                presentation.OnCollisionBullet(gameObject);
            }
        }

    }

}
