/*
 * Prop knocked loose by a tank. Awake gives it a light kinematic Rigidbody. A tank hit plays the
 * effect, makes the body non-kinematic so physics moves it, disables further contact and starts
 * the fade-out.
 */
using UnityEngine;
using System.Collections;

public class PresentationMove : PresentationBase
{
    public Vector3 force;
    public Vector3 pos;
    float thrust = 1.0F;
    float timeStart;
    float duration = 2.0F;

    public void Awake()
    {
        Rigidbody r = gameObject.GetComponent<Rigidbody>();
        if (!r)
        {
            r = gameObject.AddComponent<Rigidbody>();
        }
        r.isKinematic = true;
        r.mass = 0.1f;
    }

    public override void OnCollisionTank(Collision collision)
    {
        base.OnCollisionTank(collision);
        PlayEffect(collision);
        Collider other = collision.collider;
        Rigidbody r = gameObject.GetComponent<Rigidbody>();
        ContactPoint contact = collision.contacts[0];

        pos = contact.point;

        r.isKinematic = false;
        force = (transform.position - collision.collider.transform.position).normalized;
        timeStart = Time.time;

        Disable();
        StartCoroutine(Hide());

    }

    IEnumerator Hide()
    {
        // Timeline: the tween is added at 2 seconds and starts after its 3-second delay, fading
        // over 1 second to end at 6 seconds. Destroy is also scheduled 4 seconds after the wait,
        // at 6 seconds.
        yield return new WaitForSeconds(2);
        TweenAlpha ta = gameObject.AddComponent<TweenAlpha>();
        ta.delay = 3f;
        ta.duration = 1f;
        ta.from = 1;
        ta.to = 0;
        Destroy(gameObject, 4);
    }

    public void Update()
    {
    
    }
    public override void OnCollisionBullet(GameObject collision)
    {
        base.OnCollisionBullet(collision);
    }
}
