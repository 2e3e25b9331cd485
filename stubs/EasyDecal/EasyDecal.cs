// Stand-in for Sycoforge's Easy Decal ch.sycoforge.Decal.EasyDecal (no decal mesh is projected or drawn): the
// decal's renderer, material and baked flag.
//
// DecalRenderer is the MeshRenderer on the decal's object (added on first use, as the real decal always has one);
// setting DecalMaterial also puts it on that renderer.
using UnityEngine;

namespace ch.sycoforge.Decal
{
    public class EasyDecal : MonoBehaviour
    {
        Material m_Material;
        MeshRenderer m_Renderer;

        public bool Baked { get; set; }

        public MeshRenderer DecalRenderer
        {
            get
            {
                if (m_Renderer == null && this != null)
                {
                    m_Renderer = gameObject.GetComponent<MeshRenderer>();
                    if (m_Renderer == null) m_Renderer = gameObject.AddComponent<MeshRenderer>();
                }
                return m_Renderer;
            }
        }

        public Material DecalMaterial
        {
            get { return m_Material; }
            set
            {
                m_Material = value;
                MeshRenderer r = DecalRenderer;
                if (r != null) r.sharedMaterial = value;
            }
        }
    }
}
