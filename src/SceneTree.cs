/*
 * Swaps a terrain tree instance for a standalone copy of its prefab so the tree can be drawn
 * see-through or knocked down. Each component reads its terrain index from its object name and
 * builds the clone lazily. Hiding the terrain instance sets its height scale to 0, and restoring
 * writes the saved scale back. Static lists track the highlighted tree, trees the player is
 * touching and trees whose instance was hidden, so ActivateTree and ResetTrees can put them back.
 * Awake must run before Start, which needs the index and terrain.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class SceneTree : MonoBehaviour
{
    #region temp params
    public static SceneTree currentTree;
    #endregion


    #region params
    private int index;
    public bool triggered;
    private Terrain terrain;
    protected GameObject _clonedTree;
    protected GameObject protoType;
    private TreeInstance instance;
    public float colliderSize;
    private float orgScale = 1f;
    private bool turnOnCollider;

    protected Material clonedMaterial;
    protected Material orgMaterial;
    public MeshRenderer cloneTreeRenderer;
    protected CapsuleCollider cloneCollider;
    protected TankAIAreaManager.AIArea area;

    /// <summary>
    /// Trees whose trigger the player is inside. ActivateTree leaves such a tree see-through when
    /// the highlight moves elsewhere.
    /// </summary>
    public static List<SceneTree> contactedTrees=new List<SceneTree>();
    /// <summary>
    /// Trees whose terrain instance was hidden by TerrainTree(false); ResetTrees walks this list to
    /// restore them.
    /// </summary>
    public static List<SceneTree> showTrees = new List<SceneTree>();
    #endregion

    public void SetArea( TankAIAreaManager.AIArea a)
    {
        area = a;
    }



    protected CapsuleCollider collider;
    protected ColliderChecker checker;
    private bool isTransparent;

    private void Update()
    {
        if (UIAiming.Instance() != null)
        {
            // The checker runs only for trees in the same area as the aimed-at tank. Elsewhere
            // both the collider and the checker are switched off.
            if (UIAiming.Instance().targetTank.area == area)
            {
                checker.enabled = true;
            }
            else
            {
                collider.enabled = false;
                checker.enabled = false;
            }
        }
    }

    public static void Clear()
    {
        // Drops every static reference, including the highlighted tree, without restoring any
        // terrain instance.
        currentTree = null;
        for (int i = 0; i < contactedTrees.Count; i++)
        {
            contactedTrees[i] = null;
        }
        for (int i = 0; i < showTrees.Count; i++)
        {
            showTrees[i] = null;
        }
        contactedTrees.Clear();
        showTrees.Clear();
    }




    public void CloneBehavior(SceneTree st)
    {
        clonedTree = st.clonedTree;
        cloneTreeRenderer = st.cloneTreeRenderer;
        triggered = true;
    }

    /// <summary>
    /// Starts true because the terrain instance is visible at load, so TerrainTree(true) on an
    /// untouched tree returns at once.
    /// </summary>
    private bool showTerrainTree = true;
    WaitForSeconds wait = new WaitForSeconds(0.5f);



    #region  awake start
    void Awake()
    {
        checker = gameObject.GetComponent<ColliderChecker>();

        if (checker == null)
            checker = gameObject.AddComponent<ColliderChecker>();




        string[] strs = name.Split('_');
        // The name needs an integer after the first underscore; for example, Tree_12 gives terrain
        // index 12. Without one, indexing strs or int.Parse throws.
        index = int.Parse(strs[1]);
        terrain = Terrain.activeTerrain;
        collider = GetComponent<CapsuleCollider>();
        // Requires a CapsuleCollider on this object.
        colliderSize = collider.height;
    }

    private static void AddShowTree(SceneTree tree)
    {
        if (!showTrees.Contains(tree))
        {
            showTrees.Add(tree);
        }
    }

    void Start()
    {
        instance = terrain.terrainData.treeInstances[index];
        // The original scale is kept so TerrainTree(true) can undo the zero scale used to hide the
        // instance.
        orgScale = instance.heightScale;
        protoType = terrain.terrainData.treePrototypes[instance.prototypeIndex].prefab;
        TankAIAreaManager.AddTree(this);
    }
    #endregion

    public GameObject clonedTree
    {
        get
        {
            if (_clonedTree == null && protoType != null)
            {
                _clonedTree = GameObject.Instantiate(protoType) as GameObject;
                // Copying the name also lets the SceneTree added to the clone in OnTriggerEnter
                // parse the same index in its Awake.
                _clonedTree.name = name;
                _clonedTree.transform.localScale *= orgScale;
                _clonedTree.transform.position = transform.position;
                cloneCollider = _clonedTree.GetComponent<CapsuleCollider>();

                // Bush clones keep no collider. Other prefabs must carry a CapsuleCollider, which
                // becomes an enabled trigger.
                if (_clonedTree.tag == "Bush")
                {
                    Destroy(cloneCollider);
                }
                else
                {
                    cloneCollider.isTrigger = true; cloneCollider.enabled = true;
                }
                cloneTreeRenderer = _clonedTree.GetComponent<MeshRenderer>();
                orgMaterial = cloneTreeRenderer.sharedMaterial;
                // A separate material copy at alpha 0.25 is prepared for the see-through look, so
                // the shared prefab material is left as is.
                clonedMaterial = GameObject.Instantiate(orgMaterial) as Material;
                clonedMaterial.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
                Color color = clonedMaterial.color;
                color.a = 0.25f;
                clonedMaterial.color = color;
            }
            return _clonedTree;
        }
        set
        {
            _clonedTree = value;
        }
    }

    #region Static methods

    public static void DeActivateTree()
    {
        if (currentTree != null)
        {
            currentTree.TerrainTree(true);
            currentTree = null;
        }
    }


    //在摧毁场景后  场景中的tree也变为完好状态
    public static void ResetTrees()
    {
        for (int i = 0; i < showTrees.Count; i++)
        {
            if (showTrees[i] != null)
            {
                showTrees[i].TerrainTree(true);
            }
        }
        showTrees.Clear();
    }

    public static void ActivateContactedTrees()
    {
        for (int i = 0; i < contactedTrees.Count; i++)
        {
            SceneTree st=contactedTrees[i];
            st.TerrainTree(false, true);
        }
    }

    public static void ActivateTree(SceneTree tree)
    {
        // The previous highlight is restored only if the player is no longer touching it; touched
        // trees stay see-through.
        if (tree != currentTree && currentTree!=null && !contactedTrees.Contains(currentTree))
        {
            currentTree.TerrainTree(true);
        }
        currentTree = tree;
        tree.TerrainTree(false, true);
    }

    #endregion



    /// <summary>
    /// showTerrainTree为true时 显示living tree
    /// showTerrainTree为false时 显示clone tree
    /// </summary>
    /// <param name="terrainTree"></param>
    /// <param name="transparent"></param>
    public void TerrainTree(bool terrainTree, bool transparent=false)
    {
        // Does nothing when already in the requested state, so repeated calls don't rewrite
        // terrain data.
        if (terrainTree == showTerrainTree)
        {
            return;
        }
        // Reading clonedTree builds the clone on first use; it stays null when there is no
        // prototype.
        if (clonedTree==null)
        {
            return;
        }

        showTerrainTree = terrainTree;
        if (protoType != null)
        {
            if (terrainTree)
            {
                // A knocked-down tree keeps its clone visible and opaque, and its terrain instance
                // is not brought back.
                if (triggered)
                {

                    clonedTree.SetActive(true);
                    SetCloneTreeTransparent(false);
                }
                else
                {
                    clonedTree.SetActive(false);
                
                    // The original height scale is written back here.
                    instance.heightScale = orgScale;
                    terrain.terrainData.SetTreeInstance(index, instance);
                }
            }
            else
            {
                // Recorded so ResetTrees can restore this instance later.
                SceneTree.AddShowTree(this);
                clonedTree.SetActive(true);
                if (transparent)
                {
                    SetCloneTreeTransparent(true);
                }
                // A height scale of 0 hides the instance without removing it from the tree array,
                // so index stays valid.
                instance.heightScale = 0f;
                terrain.terrainData.SetTreeInstance(index, instance);
            }
        }
    }

    private void SetCloneTreeTransparent(bool  b)
    {

        isTransparent = b;

        if (b)
        {
            
            if (clonedMaterial != null)
            {
               
                cloneTreeRenderer.sharedMaterial = clonedMaterial;
            }
            else
            {
                cloneTreeRenderer = _clonedTree.GetComponent<MeshRenderer>();
                orgMaterial = cloneTreeRenderer.sharedMaterial;
                clonedMaterial = GameObject.Instantiate(orgMaterial) as Material;
                clonedMaterial.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
                Color color = clonedMaterial.color;
                color.a = 0.25f;
                clonedMaterial.color = color;
            }
        }
        else
        {
            if (orgMaterial != null)
            {
                
                cloneTreeRenderer.sharedMaterial = orgMaterial;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (Common.IsPlayer(other))
        {
            RemoveContactTree(this);
        }
    }

    #region Static methods

    public static void AddContactTree(SceneTree tree)
    {
        if (!contactedTrees.Contains(tree))
        {
            contactedTrees.Add(tree);
        }
    }

    public static void RemoveContactTree(SceneTree tree)
    {
        if (contactedTrees.Contains(tree))
        {
            contactedTrees.Remove(tree);
        }
    }

    #endregion


    void OnTriggerEnter(Collider other)
    {
        if (Common.IsPlayer(other))
        {
            AddContactTree(this);
        }
        bool ignoreBush = false;
        if (gameObject.tag == "Bush")
        {
            ignoreBush = true;
        }

        if (ignoreBush)
        {
            return;
        }

        // Only the first non-bush contact knocks the tree over, and triggered stays set from then
        // on.
        if (triggered)
            return;

        if (isTransparent)
        {
            SetCloneTreeTransparent(false);
        }

        triggered = true;

        //显示handmade的树
        clonedTree.SetActive(true);

        // The knock-over is handed to PresentationDown on the clone, together with the root object
        // of whatever entered the trigger.
        PresentationDown pd = clonedTree.AddComponent<PresentationDown>();
        
        pd.OnCollisionTank(other.transform.root.gameObject);

        // AddComponent runs the new SceneTree's Awake at once. CloneBehavior then points it at
        // this clone and marks it triggered, so it won't react again.
        SceneTree st = clonedTree.AddComponent<SceneTree>();


        //复制出来的新的树 给它复制原来的相关组件
        st.CloneBehavior(this);
        instance.heightScale = 0f;
        terrain.terrainData.SetTreeInstance(index, instance);


        //隐藏原本terrain上的树
        gameObject.SetActive(false);
    }

    /// <summary>
    /// This also runs when OnTriggerEnter deactivates the object, so a knocked-down tree leaves
    /// contactedTrees.
    /// </summary>
    private void OnDisable()
    {
        RemoveContactTree(this);
    }

    void OnDestroy()
    {
        if (clonedMaterial != null)
        {
            // The material copy belongs to this component and isn't freed with the object, so it
            // is destroyed here.
            Destroy(clonedMaterial);
        }
    }

}
