/*
 * Places and drives the text and icon decals painted on a tank's hull and turret. At runtime,
 * Start maps each TankDecalSetting slot onto the matching entries of decals, where a side slot
 * feeds both the left and right parts, and Init applies the texture. LoadPrefabData copies stored
 * local transforms from a TankDecalPrefab onto the same entries. The static CreateDecals and
 * CreateDecal build the five entries from a TankParts hierarchy, linecasting against temporary
 * mesh colliders so each decal rests on the surface.
 */
using UnityEngine;
using System.Collections.Generic;

using ch.sycoforge.Decal;

using ch.sycoforge.Internal;


public class TankDecalManager : MonoBehaviour 
{
    /// <summary>
    /// Filled by CreateDecals with one entry per TankPartDecalPos; Start and LoadPrefabData find
    /// entries by their pos field.
    /// </summary>
    [HideInInspector]public TankDecal[] decals;

    /// <summary>
    /// The default has one setting per TankDecalPos; a texture left null hides the decals that
    /// setting maps to.
    /// </summary>
    public TankDecalSetting[] decalSettings = new TankDecalSetting[]
    { 
        new TankDecalSetting(TankDecalPos.body_front), 
        new TankDecalSetting(TankDecalPos.body_side), 
        new TankDecalSetting(TankDecalPos.turret_side) 
    };

    public enum TankDecalPos
    {
        body_front,
        body_side,
        turret_side
    }

    public enum TankDecalType
    {
        text = 0,   //系统图素 
        num = 1,     //自定义
        icon = 2,    //自定义图片
    }

    public enum TankPartDecalPos
    {
        body_front = 0,
        body_left = 1,
        body_right = 2,

        turret_left = 3,
        turret_right = 4
    }

    [System.Serializable]
    public class TankDecalSetting
    {
        public TankDecalPos pos;        //模板位置
        public Texture2D texture;       //贴图
        
        public TankDecalSetting(TankDecalPos p)
        {
            pos = p;
            texture = null;
        }
    }

    [System.Serializable]
    public class TankDecal
    {
        public TankPartDecalPos pos;
        public EasyDecal decal;
        public Texture2D texture;
        public Material mat;

        /// <summary>
        /// Needs both the decal and its renderer; without the renderer, an existing decal object is
        /// only hidden. A null texture hides the decal but is still written to the material.
        /// </summary>
        public void Init(Texture2D tex)
        {
            if (decal != null && decal.DecalRenderer != null)
            {
                texture = tex;

                if (texture == null)
                {
                    decal.gameObject.SetActive(false);
                }
                else
                {
                    decal.gameObject.SetActive(true);
                }
                // The first call clones the shared decal material and assigns the clone, so
                // setting mainTexture changes only this decal; later calls reuse the clone.
                if (mat == null)
                {
                    mat = new Material(decal.DecalMaterial);
                    decal.DecalMaterial = mat;
                }
                mat.mainTexture = texture;

                //对于图标类型需要根据图片尺寸调整贴图宽度xScale
                if (texture != null)
                {
                    ResizeDecal(texture);
                }
            }
            else if (decal != null)
            {
                decal.gameObject.SetActive(false);
            }
        }

        public void LoadFromPrefab(TankDecalPrefab.Data data)
        {
            if(decal != null)
            {
                decal.transform.localPosition = data.localPos;
                decal.transform.localEulerAngles = data.localAngles;
                decal.transform.localScale = data.localScale;
            }
        }

        private void ResizeDecal(Texture2D tex)
        {
            Vector3 scale = decal.transform.localScale;
            // Keeps the decal's aspect equal to the image's by deriving x from z: a 256×128
            // texture with z 0.5 gives x = 2 × 0.5 = 1.0, while y is left as is.
            float percent = (float)tex.width/tex.height;

            scale.x = percent * scale.z;

            decal.transform.localScale = scale;
        }
    }

    void Start()
    {
        for (int i = 0; i < decalSettings.Length;i++ )
        {
            TankDecalSetting setting = decalSettings[i];

            switch (setting.pos)
            {
                case TankDecalPos.body_front:
                    {
                        // FindDecal's result is used directly, so decals must hold an entry for
                        // every part position that a setting maps to.
                        TankDecal d = FindDecal(TankPartDecalPos.body_front);
                        d.Init(setting.texture);
                        break;
                    }
                case TankDecalPos.body_side:
                    {
                        FindDecal(TankPartDecalPos.body_left).Init(setting.texture);
                        FindDecal(TankPartDecalPos.body_right).Init(setting.texture);
                        break;
                    }
                case TankDecalPos.turret_side:
                    {
                        FindDecal(TankPartDecalPos.turret_left).Init(setting.texture);
                        FindDecal(TankPartDecalPos.turret_right).Init(setting.texture);
                        break;
                    }
            }
        }

    }

    public TankDecal FindDecal(TankPartDecalPos pos)
    {
        // Returns the first entry with a matching pos, or null when none matches.
        for (int i = 0; i < decals.Length;i++)
        {
            TankDecal d = decals[i];
            if(d.pos == pos)
            {
                return d;
            }
        }
        return null;
    }

    public void LoadPrefabData(TankDecalPrefab prefab)
    {
        for (int i = 0; i < decals.Length; i++)
        {
            TankDecal d = decals[i];
            // Parts with no stored Data keep their current transform.
            TankDecalPrefab.Data data = prefab.FindData(d.pos);
            

            if(data != null)
            {
                d.LoadFromPrefab(data);
            }
        }
    }

    #region 资源处理不需要加入游戏

    


    public static void CreateDecals(GameObject go)
    {
        // Existing EasyDecal objects are destroyed first so that running this again does not stack
        // duplicate decals.
        EasyDecal [] decals = go.GetComponentsInChildren<EasyDecal> ();      
        foreach (EasyDecal d in decals)
        {
            Object.DestroyImmediate(d.gameObject);
        }

            TankParts parts = go.GetComponent<TankParts>();
            if (parts != null)
            {
                List<TankDecal> decalList = new List<TankDecal>();
                
                parts.CaculateTurret();
                // Mesh colliders exist on the hull and turret only while the five CreateDecal
                // calls run, since their linecasts need the real mesh surface; they are destroyed
                // again afterward.
                MeshCollider cheshenC = parts.cheshen.AddComponent<MeshCollider>();
                MeshCollider paotaC = parts.paota.AddComponent<MeshCollider>();

                decalList.Add( CreateDecal(TankPartDecalPos.body_front,parts));
                decalList.Add(CreateDecal(TankPartDecalPos.body_left, parts));
                decalList.Add(CreateDecal(TankPartDecalPos.body_right, parts));

                decalList.Add(CreateDecal(TankPartDecalPos.turret_left, parts));
                decalList.Add(CreateDecal(TankPartDecalPos.turret_right, parts));


                // A TankDecalManager must already be on go; the five new entries replace whatever
                // decals held.
                TankDecalManager tdm = go.GetComponent<TankDecalManager>();

                tdm.decals = decalList.ToArray();
                

                Object.DestroyImmediate(cheshenC);
                Object.DestroyImmediate(paotaC);
            }
    }

    public static TankDecal CreateDecal(TankPartDecalPos dt,TankParts parts)
    {
        GameObject q = Common.GenerateResource("TankDecal/decal") as GameObject;
        q.name = "decal_" + dt.ToString();

        Vector3 localPos = Vector3.zero;
        float w = 1.0f;
        BoxCollider body = parts.cheshen.GetComponent<BoxCollider>();
        BoxCollider leg = parts.lvdai.GetComponent<BoxCollider>();
        BoxCollider turret = parts.paota.GetComponent<BoxCollider>();

        // The box colliders are switched off so the linecast below hits the mesh colliders instead
        // of the boxes; both are re-enabled before returning.
        body.enabled = false;
        turret.enabled = false;

        switch (dt)
        {
            //body
            case TankPartDecalPos.body_front:
            case TankPartDecalPos.body_left:
            case TankPartDecalPos.body_right:
                {
                    q.transform.parent = parts.cheshen.transform;

                    // Hull decal size comes from the part of the hull box above the track box.
                    // Example: body size.y 2, center.y 0.5 and track size.y 0.5 give w = 2, halved
                    // to 1. The decal is then raised by 2×0.5 − 1×0.5 = 0.5 along up from the box
                    // center, and the final width is 0.7.
                    w = body.size.y - leg.size.y + body.center.y;

                    w *= 0.5f;
                    localPos = body.center + parts.transform.up * (body.size.y * 0.5f - w * 0.5f);
                    w *= 0.7f;
                    break;
                }
                //turret
            case TankPartDecalPos.turret_left:
            case TankPartDecalPos.turret_right:
                {
                    q.transform.parent = parts.paota.transform;

                    // Turret decals are 0.6 of the turret box height and are nudged down by 5% of
                    // that, so size.y 1 gives w 0.6 and an offset of −0.03.
                    w = turret.size.y * 0.6f;
                    localPos = turret.center + parts.transform.up * (0 - w * 0.05f);
                    break;
                }
        }
        Vector3 localAngle = Vector3.zero;
        Vector3 posOffset = Vector3.zero;
        Vector3 orHitDir = Vector3.zero;

        switch (dt)
        {
            case TankPartDecalPos.body_front:
            {
                // Each decal starts 0.55 of the box width out from the center, just past the
                // half-extent, and orHitDir points back toward the part so that a linecast from
                // there meets the surface.
                posOffset = parts.transform.forward * body.size.z * 0.55f;
                orHitDir = -parts.transform.forward;

                localAngle = new Vector3(-90, 180, 0);
                break;
            }
            case TankPartDecalPos.body_left:
            {
                posOffset = parts.transform.right * body.size.x * -0.55f;

                orHitDir = parts.transform.right;
                localAngle = new Vector3(-90, 90, 0);
                break;
            }

            case TankPartDecalPos.body_right:
            {
                orHitDir = -parts.transform.right;
                posOffset = parts.transform.right * body.size.x * 0.55f;
                localAngle = new Vector3(-90, -90, 0);
                break;
            }

            case TankPartDecalPos.turret_left:
            {
                orHitDir = parts.transform.right;
                posOffset = parts.transform.right * turret.size.x * -0.55f;

                localAngle = new Vector3(-90, 90, 0);
                break;
            }

            case TankPartDecalPos.turret_right:
            {
                orHitDir = -parts.transform.right;
                posOffset = parts.transform.right * turret.size.x * 0.55f;
                localAngle = new Vector3(-90, -90, 0);
                break;
            }
        }


        q.transform.localPosition = posOffset + localPos;

        RaycastHit hit;

        // The decal is tilted to the hit surface's slope. When the linecast misses, hit is left at
        // its default, so the decal keeps its offset position.
        if (Physics.Linecast(q.transform.position, q.transform.position + orHitDir * 5, out hit))
        {
            // A surface facing the cast head-on has a normal opposite orHitDir, giving 180 − 180 =
            // 0 extra tilt; a face sloped by 20° adds 20 to x.
            float angle = 180 - Vector3.Angle(hit.normal, orHitDir);
            localAngle.x += angle;
        }

        q.transform.localEulerAngles = localAngle;
        if (hit.collider != null)
        {
            // Set only after the rotation, so the 0.1 lift follows the decal's own up axis away
            // from the hit point.
            q.transform.position = hit.point + q.transform.up * 0.1f;
        }
        // y is fixed at 1.2 while x and z take the computed width; ResizeDecal later rewrites x
        // from the texture's aspect.
        q.transform.localScale = new Vector3(w, 1.2f, w);


        TankDecal d = new TankDecal();
        d.pos = dt;
        d.decal = q.GetComponent<EasyDecal>();
        d.decal.Baked = false;


        turret.enabled = true;
        body.enabled = true;

        return d;
    }

    #endregion
}
