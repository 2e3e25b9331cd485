/*
 * Keeps a wheel on the terrain during battle. Start takes a radius from the mesh bounds and
 * inserts a new "drive wheel" parent at the wheel's position. Update then moves the wheel up or
 * down inside that parent to follow the sampled terrain height, within ±0.3 local units.
 */
using UnityEngine;

public class TankWheel : MonoBehaviour
{

    private float radius;
    private TankBase tank;
    private GameObject parent;

    private Vector3 localPos = Vector3.zero;

    public void SetTank(TankBase t)
    {
        tank = t;
    }

    void Start()
    {
        
        // Half of the world-space x extent of the renderer's bounds.
        radius = GetComponent<MeshRenderer>().bounds.size.x * 0.5f;

        parent = new GameObject("drive wheel");
        parent.transform.position = transform.position;
        parent.transform.localScale = Vector3.one;
        parent.transform.parent = transform.parent;

        // The wheel's local offset is then measured from the fixed anchor instead of the original
        // parent.
        transform.parent = parent.transform;
    }

    private void Update()
    {

        if (LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling)
            return;

        Vector3 p = parent.transform.position;
        // SampleHeight is relative to the terrain origin, so the terrain's y is added to get world
        // height.
        p.y = Terrain.activeTerrain.SampleHeight(p) + Terrain.activeTerrain.transform.position.y;

        Vector3 parentLocalPosition = parent.transform.InverseTransformPoint(p);

        // With the ground 0.1 below the anchor and a radius of 0.4, y = -0.1 + 0.2 = 0.1, within
        // the clamp; local x and z stay 0.
        localPos.y = parentLocalPosition.y + radius * 0.5f;
        localPos.y = Mathf.Clamp(localPos.y, -0.3f, 0.3f);

        transform.localPosition = localPos;

    }

}
