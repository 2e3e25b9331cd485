using UnityEngine;

/// <summary>
/// The guide's path line on the ground, from the followed object (the player's tank) to targetPos.
/// Each frame the line is laid over the terrain in steps of segmentLength, lifted by heightOffset.
/// </summary>
public class GuideLineRenderer : MonoBehaviour
{
    public Transform followObj;
    public Vector3 targetPos;

    public float segmentLength = 2f;
    public float heightOffset = 0.3f;
    // More points than this are not laid, however long the way.
    public int maxPoints = 200;

    private LineRenderer line;

    void Awake()
    {
        line = GetComponent<LineRenderer>();
        if (line == null)
        {
            line = gameObject.AddComponent<LineRenderer>();
        }
        line.useWorldSpace = true;
    }

    void LateUpdate()
    {
        if (followObj == null)
        {
            line.SetVertexCount(0);
            return;
        }
        Vector3 from = followObj.position;
        Vector3 flat = targetPos - from;
        flat.y = 0;
        float length = flat.magnitude;
        int count = Mathf.Clamp(Mathf.CeilToInt(length / segmentLength) + 1, 2, maxPoints);
        line.SetVertexCount(count);
        for (int i = 0; i < count; i++)
        {
            Vector3 p = Vector3.Lerp(from, targetPos, (float)i / (count - 1));
            p.y = Common.GetTerrainHeight(p) + heightOffset;
            line.SetPosition(i, p);
        }
    }
}
