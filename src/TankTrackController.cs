using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battlehub.MeshDeformer2;
using Battlehub.SplineEditor;
using System;

public class TankTrackController : MonoBehaviour
{
    protected GameObject trackMesh;
    protected MeshDeformer deformer;
    protected TankBase tank;

    private TankParts parts;
    protected Dictionary<Transform, Transform> controlPointMap = new Dictionary<Transform, Transform>();
    protected List<WheelInf> controlWheels = new List<WheelInf>();
    protected List<Transform> driveWheels = new List<Transform>();

    private static TankTrackController instance;

    public void ConfigTrackMesh()
    {
        deformer = trackMesh.AddComponent<MeshDeformer>();
        deformer.ResetDeformer();

        deformer.SetControlPointMode(ControlPointMode.Free);

        deformer.Approximation = 6;
        int curvesPerMesh = Mathf.CeilToInt(driveWheels.Count / 4.0f) + 1;
        deformer.CurvesPerMesh = Mathf.Min(curvesPerMesh, 3);

        MeshSubdivider.SubMesh(deformer);
    }

    protected void ConfigWheels()
    {
        // use 'y' to find driveWheels
        float minPos = 100;
        for (int i = 0; i < parts.wheels.Length; i++)
        {
            parts.wheels[i].transform.localRotation = Quaternion.identity;
            Transform wheel = parts.wheels[i].transform;
            float offset = wheel.localPosition.y - parts.GetWheelSize(wheel.gameObject).z * 0.5f;
            if (offset < minPos)
            {
                minPos = offset;
            }
        }

        // use the result to find driveWheel
        for (int i = 0; i < parts.wheels.Length; i++)
        {
            Transform wheel = parts.wheels[i].transform;
            float offset = wheel.localPosition.y - parts.GetWheelSize(wheel.gameObject).z * 0.5f;
            if (Mathf.Abs(offset - minPos) < 0.05f)
            {
                driveWheels.Add(wheel);
            }
        }

        for (int i = 0; i < driveWheels.Count; i++)
        {
            Transform driveWheel = driveWheels[i];

            GameObject go = new GameObject(driveWheel.name);
            go.transform.position = driveWheel.position;
            go.transform.rotation = driveWheel.rotation;

            go.transform.parent = driveWheel.parent;
            driveWheel.parent = go.transform;
        }
        Common.LogWarning("drivewheels = " + driveWheels.Count);
    }

    IEnumerator LinkControlPoint()
    {
        ControlPoint[] cps = deformer.GetComponentsInChildren<ControlPoint>(true);
        for (int i = 0; i < cps.Length; i++)
        {
            ControlPoint cp = cps[i];
            cp.name = cp.name + i;
            cp.gameObject.SetActive(true);
        }

        yield return null;
        yield return null;
        List<Transform> added = new List<Transform>();
        int off = Mathf.FloorToInt((cps.Length - driveWheels.Count) / 2.0f);
        if (off < 1)
        {
            off = 1;
        }

        for (int i = off; i < cps.Length - off; i++)
        {
            ControlPoint cp = cps[i];

            float dist = 1000;
            Transform target = null;
            for (int j = 0; j < driveWheels.Count; j++)
            {
                Transform wheel = driveWheels[j];
                float d = Vector3.Distance(cp.transform.position, wheel.transform.position);
                if (d < dist)
                {
                    dist = d;
                    target = wheel;
                }
            }

            if (target != null)
            {
                float size = parts.GetWheelSize(target.gameObject).z * 0.5f;
                added.Add(target);
                controlWheels.Add(new WheelInf(target.parent, target.parent.localPosition, size));

                GameObject cpSub = new GameObject("cp");
                cpSub.transform.position = cp.transform.position;
                cpSub.transform.parent = target.parent;
                cpSub.transform.localEulerAngles = Vector3.zero;
                if (!controlPointMap.ContainsKey(cp.transform))
                {
                    controlPointMap.Add(cp.transform, cpSub.transform);
                }
            }
        }

        for (int i = 0; i < driveWheels.Count; i++)
        {
            Transform wheel = driveWheels[i];
            if (!added.Contains(wheel))
            {
                controlWheels.Add(new WheelInf(wheel.parent, wheel.parent.localPosition, parts.GetWheelSize(wheel.gameObject).z * 0.5f));
            }
        }
    }

    void Awake()
    {
        instance = this;

        tank = this.transform.GetComponent<TankBase>();
        parts = this.transform.GetComponent<TankParts>();
        trackMesh = parts.lvdai;

        ConfigWheels();
        ConfigTrackMesh();
    }

    private static bool activated = true;
    public static void OnSettingChange(bool b)
    {
        if (instance != null)
        {
            if (b != activated)
            {
                if (!b)
                {
                    //recover
                    for (int i = 0; i < instance.controlWheels.Count; i++)
                    {
                        WheelInf wheelInf = instance.controlWheels[i];
                        Transform obj = wheelInf.wheel;
                        Vector3 org = wheelInf.orgPos;
                        obj.localPosition = org;
                    }

                    foreach (var item in instance.controlPointMap)
                    {
                        item.Key.transform.position = item.Value.transform.position;
                    }
                }
            }
        }
        activated = b;
    }

    void Start()
    {
        StartCoroutine(LinkControlPoint());
    }

    public class WheelInf
    {
        public Transform wheel;
        public Vector3 orgPos;
        public float size;
        public WheelInf(Transform t, Vector3 v, float f)
        {
            wheel = t;
            orgPos = v;
            this.size = f;
            Common.LogWarning("wheel size = " + size);
        }
    }

    void Update()
    {
        if (!activated)
            return;

        var uiAiming = UIAiming.Instance();
        if (uiAiming != null && !uiAiming.sniperMode && this.controlPointMap.Count > 0 && Time.frameCount % 3 == 0)
        {
            if (Terrain.activeTerrain != null)
            {
                if (null != this.tank)
                {
                    for (int i = 0; i < controlWheels.Count; i++)
                    {
                        WheelInf wheelInf = controlWheels[i];
                        Transform obj = wheelInf.wheel;
                        Vector3 org = wheelInf.orgPos;
                        obj.localPosition = org;

                        Vector3 pos = obj.transform.position;
                        pos.y = Common.GetTerrainHeight(pos + obj.up * -1 * wheelInf.size); // terrain below

                        Vector3 vec = obj.InverseTransformPoint(pos);
                        float height = vec.magnitude * obj.localScale.x - wheelInf.size;

                        if (tank.motor.currentSpeed > 0.5f)
                        {
#if UNITY_IOS
                            height = Mathf.Clamp(height + UnityEngine.Random.Range(-0.02f, 0.02f), -0.2f, 0.2f);
#else
                            height = Mathf.Clamp(height + UnityEngine.Random.Range(-0.02f, 0.02f), -0.2f, 0.2f);
#endif
                        }
                        else
                        {
                            height = Mathf.Clamp(height, -0.2f, 0.2f);
                        }

                        // apply
                        org += vec.normalized * height / obj.localScale.x;
                        obj.localPosition = org;
                    }
                }
            }

            foreach (var item in this.controlPointMap)
            {
                item.Key.transform.position = item.Value.transform.position;
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
}
