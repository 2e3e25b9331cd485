/*
 * Drives a trail behind this object's transform. SetPlay seeds the node chain. In LateUpdate,
 * every timeRatio seconds a moved position adds a quad from the new point back to the previous
 * head, while every birthTimeRatio seconds the oldest quad is removed and the remaining colors are
 * refreshed. SetStop clears the mesh. trial and its obj must be assigned before use.
 */
using UnityEngine;

public class TrailObj : MonoBehaviour
{
    public Gradient color;
    public Texture2D tex;
    public TrailRenderObj trial;
    private Vector3 temp;
    #region 移动更新控制器
    public float timeRatio = 0.5f;
    private float time;
    #endregion

    #region 尾迹时间控制器
    public float birthTimeRatio = 0.5f;
    private float TimeSpeed;
    #endregion

    #region lineWidth
    public float LineWidth = 2;
    #endregion
    private GameObject go;
    public bool isPlay = false;

    //Overrides
    public void Awake()
    {
        Destroy(this);
    }
    private void SetStart()
    {
        // endNode and startNode begin as one node at the current position, so the chain has no
        // segments yet.
        trial.endNode = new ANode3D();
        trial.endNode.pos = gameObject.transform.position;
        trial.startNode = trial.endNode;
    }
    public void CreatePath(Vector3 v)
    {
        trial.obj.tex = tex;
        trial.size = LineWidth;
        trial.obj.setTex();
        Vector3 v3 = v;
        // With quads present, a new node becomes the parent of the current head and the quad spans
        // it back to the old head position; otherwise the chain restarts from endNode.
        if (trial.obj.meshs.Count > 0)
        {
            Vector3 vTemp = trial.startNode.pos;
            trial.startNode.parent = new ANode3D();
            trial.startNode.parent.pos = v3;
            trial.startNode = trial.startNode.parent;
            trial.CreateQuad(trial.startNode.pos, vTemp, birthTimeRatio, color);
        }
        else
        {
            trial.startNode = new ANode3D();
            trial.startNode.pos = v3;
            trial.endNode.parent = trial.startNode;
            trial.CreateQuad(trial.endNode.pos, trial.startNode.pos, birthTimeRatio, color);
        }
    }
    public void LateUpdate()
    {
        float time2 = Time.deltaTime;
        if (trial != null && isPlay)
        {
            // Counts down and adds timeRatio back rather than resetting, so leftovers carry: with
            // timeRatio 0.5 and 0.2-second frames, samples fall on frames 1, 3 and 5.
            time -= time2;
            if (time <= 0)
            {
                time += timeRatio;
                temp = gameObject.transform.position;
                if (temp != trial.startNode.pos)
                {
                    CreatePath(temp);
                }
                else if (trial.startNode == trial.endNode)
                {
                    SetStart();
                }
            }
            if (trial.obj.meshs.Count > 0)
            {
                TimeSpeed -= time2;
                if (TimeSpeed <= 0)
                {
                    TimeSpeed += birthTimeRatio;
                    // meshs[0] is the oldest quad, since CreateQuad appends.
                    trial.obj.RemoveMeshData(trial.obj.meshs[0]);
                }
                trial.obj.UpdateColor(time2);
            }
        }
    }

    public void SetPlay()
    {
        if (trial != null)
        {
            SetStart();
            TimeSpeed = birthTimeRatio;
        }
        isPlay = true;
    }

    public void SetStop()
    {
        isPlay = false;
        trial.obj.Clear();
        time = 0;
    }
    void OnDestroy()
    {
        Destroy(go);
    }
}
