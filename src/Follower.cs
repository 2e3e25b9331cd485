/*
 * Spawns a tank model at the target's position and makes it trail the target. A NewBehaviourScript
 * is added to the target so that it wanders. The OnRecv coroutine samples the target at irregular
 * intervals and derives its speed from successive samples. FixedUpdate then extrapolates from the
 * latest sample and moves the model toward that point. The two paths share lastPos,
 * followedObjSpeed and currentDir, and FixedUpdate does nothing until the coroutine has stored a
 * first sample.
 */
using System;
using UnityEngine;
using System.Collections;

public class Follower : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// One snapshot of the target: world position, forward vector, local yaw in degrees, and the
    /// Time.time when it was taken.
    /// </summary>
    public class PosInfo
    {
        public Vector3 pos;
        public Vector3 dir;
        public float rotY; 
        public float time;

        public PosInfo(Vector3 v, Vector3 dir, float y, float t)
        {
            this.dir = dir;
            pos = v;
            rotY = y;
            time = t;
        }
    }

    /// <summary>
    /// Most recent sample; it stays null until OnRecv's first pass, and FixedUpdate returns early
    /// while it is null.
    /// </summary>
    PosInfo lastPos;

    GameObject self;

    float currentSpeed;
    float targetSpeed;
    float followedObjSpeed;
    float followedObjRotSpeed;
    float lastObjSpeed;
    float accel;

    // Use this for initialization
    void Start()
    {
        target.gameObject.AddComponent<NewBehaviourScript>();
        self = Common.GenerateResource("Tank/m_t1", ObjectState.State.Normal);
        self.transform.localScale = new Vector3(1, 1, 1);
        self.transform.position = target.transform.position;

        StartCoroutine(OnRecv());
    }

    IEnumerator OnRecv()
    {
        while (true)
        {
            // Each wait lasts 0.05–0.1 s at random, so speeds are computed over spans of varying
            // length.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f,0.1f));

            Follower.PosInfo info = new Follower.PosInfo(target.transform.position, target.transform.forward,
                target.transform.localEulerAngles.y, Time.time);
            if (lastPos != null)
            {
                // Speed is distance over elapsed time between two samples; for example, 1.5 units
                // in 0.075 s gives 20 units per second.
                delayed = info.time - lastPos.time;
                Vector3 delta = info.pos - lastPos.pos;
                float deltaRot = info.rotY - lastPos.rotY;
                followedObjRotSpeed = deltaRot / delayed;
                currentDir = info.dir;
                lastObjSpeed = followedObjSpeed;
                if (delta.magnitude > 0)
                {
                    float spd = delta.magnitude / delayed;
                    followedObjSpeed = spd;
                }
                else
                {
                    followedObjSpeed = 0;
                }
            }

            lastPos = info;
        }

    }
    /// <summary>
    /// Velocity carried between SmoothDamp calls; it must persist across frames for the damping to
    /// stay continuous.
    /// </summary>
    Vector3 currentVelo = Vector3.zero;
    Vector3 targetPos;
    float delayed;
    Vector3 currentDir;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (lastPos == null)
        {
            return;
        }

        // Extrapolates along the sampled forward vector. With the last sample at (0,0,0),
        // direction (0,0,1), speed 20 and 0.05 s elapsed, the aim point is (0,0,1).
        Vector3 targetPos = lastPos.pos + currentDir * (followedObjSpeed * (Time.time - lastPos.time));
        float dis = Vector3.Distance(targetPos, self.transform.position);
        // When the gap is over 5 units, the model jumps to the aim point instead of smoothing.
        if (dis > 5)
        {
            self.transform.position = targetPos;
            return;
        }

        // The gap exceeds one physics step at the target's speed. Smooth time is the gap over 1.4
        // times either the target speed (from rest) or the current speed, and the speed cap is
        // twice the target speed, or unlimited when the target is still. For example, gap 2 and
        // speed 20 give 2/28 ≈ 0.071 s.
        if (dis > followedObjSpeed * Time.fixedDeltaTime)
        {
            float dalayed = 0.02f;
            if (currentVelo.magnitude == 0)
            {
                if (followedObjSpeed > 0)
                {
                    dalayed = dis / (followedObjSpeed * 1.4f);
                }
            }
            else if (currentVelo.magnitude > 0)
            {
                dalayed = dis / (currentVelo.magnitude * 1.4f);
            }
            self.transform.position = Vector3.SmoothDamp(self.transform.position, targetPos, ref currentVelo, dalayed, followedObjSpeed > 0 ? followedObjSpeed * 2 : Mathf.Infinity);

        }
        else
        {
            // Within one step's travel, smooth time is the gap over 99.5% of the current speed; at
            // rest it is 0.02 s.
            float dalayed = 0.02f;
            if (currentVelo.magnitude > 0)
            {
                dalayed = dis / (currentVelo.magnitude * 0.995f);
            }
            self.transform.position = Vector3.SmoothDamp(self.transform.position, targetPos, ref currentVelo, dalayed);
        }

        // The model turns only when the sampled direction lies in front of it (positive local z),
        // and RotateTowards limits each fixed step to 10 degrees.
        if (self.transform.InverseTransformPoint(self.transform.position + currentDir).z > 0)
        {
            Quaternion last = self.transform.rotation;
            self.transform.LookAt(self.transform.position + currentDir);
            self.transform.rotation = Quaternion.RotateTowards(last, self.transform.rotation, 10.0f);
        }
    }
}
