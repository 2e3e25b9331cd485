/*
 * Drives a wandering motion. One coroutine picks a turn direction every 0.1–0.4 s, another picks a
 * forward speed of 18–20 every 1–2 s, and FixedUpdate applies both each physics step.
 */
using System;
using System.Collections;

using UnityEngine;
public class NewBehaviourScript : MonoBehaviour
{
    int dir;
    float spd;
	// Use this for initialization
	void Start ()
	{
        StartCoroutine(Rot());
        StartCoroutine(Move());
	}

    IEnumerator Rot()
    {
        while (true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.4f));
            float i = UnityEngine.Random.Range(0f, 1f);
            
            // A roll below 0.4 turns one way, above 0.6 the other, and 0.4–0.6 (20% of rolls) goes
            // straight.
            if (i<0.4f)
            {
                dir = 1;
            }
            else if(i>0.6f)
            {
                dir = -1;
            }
            else
            {
                dir = 0;
            }
        }
    }

    IEnumerator Move()
    {
        while (true)
        {
            // The speed is set before the first wait, so it is nonzero from the first frame the
            // coroutine runs.
            spd = UnityEngine.Random.Range(18, 20f);
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
        }
    }
	// Update is called once per frame
    void FixedUpdate()
    {
        transform.position += transform.forward * spd * Time.fixedDeltaTime;
        // The turn rate is 50 degrees per second, in the sign of dir.
        transform.Rotate(Vector3.up,Time.fixedDeltaTime* 50 *dir);
    }

}
