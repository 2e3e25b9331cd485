using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A strategy point placed in a battle scene: a spot the AI moves to for cover or to fire from.
/// attackableSSP lists the points that can be shot at from here (set in the scene); area is the
/// AI grid cell it lies in (set by TankAIAreaManager). tankList holds the tanks standing on the
/// point, refreshed a few times a second; GetPos gives a tank its own spot at the point, so tanks
/// sent to the same point do not stack on each other.
/// </summary>
public class SceneStragyPoint : MonoBehaviour
{
    public static List<SceneStragyPoint> scenePoints = new List<SceneStragyPoint>();

    public SceneStragyPoint[] attackableSSP = new SceneStragyPoint[0];
    public TankAIAreaManager.AIArea area;
    public List<TankBase> tankList = new List<TankBase>();

    // A tank within this distance (on the ground plane) stands on the point.
    public float radius = 6f;
    // Distance between the spots handed out around the point.
    public float spacing = 6f;

    private const float RefreshInterval = 0.5f;
    private float nextRefresh;

    void Awake()
    {
        if (!scenePoints.Contains(this))
        {
            scenePoints.Add(this);
        }
    }

    void OnDestroy()
    {
        scenePoints.Remove(this);
    }

    void Update()
    {
        if (Time.time < nextRefresh)
        {
            return;
        }
        nextRefresh = Time.time + RefreshInterval;
        RefreshTanks();
    }

    private void RefreshTanks()
    {
        tankList.Clear();
        Vector3 center = transform.position;
        for (int i = 0; i < SceneObjectList.tanks.Count; i++)
        {
            TankBase tank = SceneObjectList.tanks[i];
            if (tank == null || !tank.IsAlive())
            {
                continue;
            }
            Vector3 d = tank.transform.position - center;
            d.y = 0;
            if (d.magnitude <= radius)
            {
                tankList.Add(tank);
            }
        }
    }

    /// <summary>
    /// The point itself for the first tank; each further tank standing on or sent to the point gets
    /// the next spot on a ring around it (spacing apart, widening ring by ring), on the ground.
    /// A tank keeps the slot of its place in tankList, so asking again gives the same spot.
    /// </summary>
    public Vector3 GetPos(TankBase tank)
    {
        int slot = tankList.IndexOf(tank);
        if (slot < 0)
        {
            slot = tankList.Count;
        }
        Vector3 pos = transform.position;
        if (slot > 0)
        {
            int ring = 1;
            int index = slot - 1;
            int perRing = 6;
            while (index >= perRing)
            {
                index -= perRing;
                ring++;
                perRing = 6 * ring;
            }
            float angle = index * Mathf.PI * 2f / perRing;
            float dist = spacing * ring;
            pos.x += Mathf.Cos(angle) * dist;
            pos.z += Mathf.Sin(angle) * dist;
        }
        pos.y = Common.GetTerrainHeight(pos);
        return pos;
    }
}
