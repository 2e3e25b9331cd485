using System;
using UnityEngine;

/// <summary>
/// The parts of a tank model, set on the tank prefab: hull (cheshen), turret (paota), tracks
/// (lvdai), barrel (paoguan) and the road wheels. TankFactory merges the small meshes of a low
/// detail tank into combinedBody and marks a full detail tank with detailed.
/// </summary>
public class TankParts : MonoBehaviour
{
    public GameObject cheshen;
    public GameObject paota;
    public GameObject lvdai;
    public GameObject paoguan;
    public GameObject[] wheels = new GameObject[0];

    public bool detailed;

    [NonSerialized]
    public GameObject combinedBody;

    private Material bodyMaterial;
    private Material extraMaterial;

    /// <summary>
    /// The hull's own material (a copy made for this tank, so colouring a wreck or applying a coating
    /// changes this tank only). Every other renderer of the tank that drew with the same shared
    /// material is given this copy too, so the whole body changes together. Null when the hull has
    /// no renderer or no material.
    /// </summary>
    public Material GetBodyMaterial()
    {
        if (bodyMaterial == null)
        {
            Renderer r = cheshen != null ? cheshen.GetComponent<Renderer>() : null;
            if (r == null || r.sharedMaterial == null)
            {
                return null;
            }
            Material shared = r.sharedMaterial;
            bodyMaterial = r.material;
            Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i] != r && renderers[i].sharedMaterial == shared)
                {
                    renderers[i].sharedMaterial = bodyMaterial;
                }
            }
        }
        return bodyMaterial;
    }

    /// <summary>
    /// The barrel's material when the barrel is drawn with a material of its own (its own copy for
    /// this tank); null when it has none or shares the body's.
    /// </summary>
    public Material GetExtraMaterial()
    {
        if (extraMaterial == null)
        {
            Material body = GetBodyMaterial();
            Renderer r = paoguan != null ? paoguan.GetComponent<Renderer>() : null;
            if (r == null || r.sharedMaterial == null || r.sharedMaterial == body)
            {
                return null;
            }
            extraMaterial = r.material;
        }
        return extraMaterial;
    }

    /// <summary>
    /// Fits the turret's box collider to the turret mesh (adding the collider when there is none), so
    /// that code placing things on the turret (decals) works from the real turret size.
    /// </summary>
    public void CaculateTurret()
    {
        if (paota == null)
        {
            return;
        }
        MeshFilter mf = paota.GetComponent<MeshFilter>();
        if (mf == null || mf.sharedMesh == null)
        {
            return;
        }
        BoxCollider box = paota.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = paota.AddComponent<BoxCollider>();
        }
        Bounds b = mf.sharedMesh.bounds;
        box.center = b.center;
        box.size = b.size;
    }

    /// <summary>
    /// A wheel's size in its parent's space: the mesh size times the wheel's own scale (the render
    /// bounds when it has no mesh). z is the wheel's diameter along the track.
    /// </summary>
    public Vector3 GetWheelSize(GameObject wheel)
    {
        MeshFilter mf = wheel.GetComponent<MeshFilter>();
        if (mf != null && mf.sharedMesh != null)
        {
            return Vector3.Scale(mf.sharedMesh.bounds.size, wheel.transform.localScale);
        }
        Renderer r = wheel.GetComponent<Renderer>();
        if (r != null)
        {
            return r.bounds.size;
        }
        return Vector3.zero;
    }
}
