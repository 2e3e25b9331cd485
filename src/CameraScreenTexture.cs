/*
 * Covers the camera's view with a child quad that carries a chosen material, in edit mode as well
 * as play mode. Start, also callable from the component's Apply context menu, first finds or
 * creates the child named Sprite_Fog. It then fits that child's mesh to the four screen corners,
 * one unit beyond the near clip plane. The quad is built only when Start or Apply runs, so a later
 * change to screen size or camera settings shows up only after another run.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraScreenTexture : MonoBehaviour
{
    public Material m_material;

    private GameObject m_fogGameObject;

    [ContextMenu("Apply")]
    void Start()
    {
        CreateGameObject();
        CreateMesh();

        m_fogGameObject.GetComponent<MeshRenderer>().sharedMaterial = m_material;
    }

    /// <summary>
    /// 生成Quad，它用于呈现camera传递下来的image
    /// </summary>
    private void CreateGameObject()
    {
        // Reusing a child with this name keeps repeated Apply runs from adding duplicate quads.
        Transform find_fog = gameObject.transform.Find("Sprite_Fog");
        if (find_fog != null)
        {
            m_fogGameObject = find_fog.gameObject;
        }
        else
        {
            m_fogGameObject = new GameObject("Sprite_Fog");
            m_fogGameObject.AddComponent<MeshFilter>();
            m_fogGameObject.AddComponent<MeshRenderer>();
            m_fogGameObject.transform.parent = transform;
            m_fogGameObject.transform.localPosition = Vector3.zero;
            m_fogGameObject.transform.localEulerAngles = Vector3.zero;
            m_fogGameObject.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 基于camera的近截面来构建Quad的宽高，保证Quan能填满整个屏幕
    /// </summary>
    private void CreateMesh()
    {
        // An existing mesh is edited in place, so its vertices are replaced rather than a second
        // mesh being made.
        Mesh mesh = m_fogGameObject.GetComponent<MeshFilter>().sharedMesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = "rectangle";
        }

        Vector3[] _vertices = new Vector3[4];
        // Needs a Camera on this same object; without one, the projection calls below fail.
        Camera camera = GetComponent<Camera>();

        // Each screen corner is projected to world space at depth nearClipPlane + 1, then into the
        // child's local space; e.g. at 1920x1080, vertex 3 comes from screen point (1920, 1080).
        _vertices[0] = m_fogGameObject.transform.InverseTransformPoint(
            camera.ScreenToWorldPoint(new Vector3(0, 0, camera.nearClipPlane + 1)));
        _vertices[1] = m_fogGameObject.transform.InverseTransformPoint(
            camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, camera.nearClipPlane + 1)));
        _vertices[2] = m_fogGameObject.transform.InverseTransformPoint(
            camera.ScreenToWorldPoint(new Vector3(0, Screen.height, camera.nearClipPlane + 1)));
        _vertices[3] = m_fogGameObject.transform.InverseTransformPoint(
            camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, camera.nearClipPlane + 1)));

        Vector2[] _uv = new Vector2[4];
        _uv[0] = new Vector2(0, 0);
        _uv[1] = new Vector2(1, 0);
        _uv[2] = new Vector2(0, 1);
        _uv[3] = new Vector2(1, 1);

        // The two triangles (0,1,2) and (3,2,1) share the diagonal from vertex 1 to vertex 2 and
        // together fill the rectangle.
        int[] triangles = new int[6];
        triangles[0] = 0;
        triangles[1] = 1;
        triangles[2] = 2;
        triangles[3] = 3;
        triangles[4] = 2;
        triangles[5] = 1;

        // Vertices are assigned before triangles because Unity rejects triangle indices beyond the
        // current vertex count.
        mesh.vertices = _vertices;
        mesh.uv = _uv;
        mesh.triangles = triangles;

        m_fogGameObject.GetComponent<MeshFilter>().sharedMesh = mesh;
    }
}
