/*
 * Splits the active terrain into a square grid of areas and tracks, for each area, the living
 * tanks by group, the ratio of their summed max HP, and the strategy points, trees and scene
 * objects inside it. Start builds the grid, links neighbours and assigns every strategy point to
 * an area. Only after that does it run each area's Init, which reads the areas of other points.
 * During battle, Update periodically reassigns live tanks and refreshes each area's counts,
 * turning scene objects on only in the area that holds the player. Trees and scene objects
 * register through static methods once the grid exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TankAIAreaManager : MonoBehaviour {
    public class AIArea {
        public float xBound1;
        public float xBound2;
        public float zBound1;
        public float zBound2;
        public int idx;
        public List<TankBase> tanks = new List<TankBase>();
        public int group0Count;
        public int group1Count;
        /// <summary>
        /// Group 0's summed max HP divided by group 1's. It is only rewritten when both groups are
        /// present, so otherwise it keeps its last value.
        /// </summary>
        public float forceRatio;
        public List<SceneStragyPoint> scenePoints = new List<SceneStragyPoint>();

        protected SceneStragyPoint[] bestSSP;
        public Vector3 centerPos = Vector3.zero;

        public List<AIArea> neighborAreas = new List<AIArea>();
        public List<AIArea> attackableArea = new List<AIArea>();
        public List<PresentationBase> sceneObjects = new List<PresentationBase>();
        protected bool enableTrees = true;
        public List<SceneTree> trees = new List<SceneTree>();

        public AIArea(int i, float x, float z, float xSize, float zSize) {
            idx = i;
            xBound1 = x;
            zBound1 = z;
            xBound2 = xBound1 + xSize;
            zBound2 = zBound1 + zSize;
            centerPos = new Vector3((xBound1 + xBound2) * 0.5f, 0, (zBound1 + zBound2) * 0.5f);
            centerPos.y = Terrain.activeTerrain.SampleHeight(centerPos);
        }

        /// <summary>
        /// Keeps points that can attack more than one other point. The result is cached on the
        /// first call, so points added to scenePoints later are not included.
        /// </summary>
        public SceneStragyPoint[] GetBestScenePoint() {
            if (bestSSP != null) {
                return bestSSP;
            }
            List<SceneStragyPoint> lst = new List<SceneStragyPoint>();
            for (int i = 0; i < scenePoints.Count; i++) {
                SceneStragyPoint ssp = scenePoints[i];
                if (ssp.attackableSSP.Length > 1) {
                    lst.Add(ssp);
                }
            }
            bestSSP = lst.ToArray();
            return bestSSP;
        }

        /// <summary>
        /// Returns the nearest point closer than 1000 units, or null when the list is empty or
        /// every point is farther.
        /// </summary>
        public SceneStragyPoint GetClostScenePoint(Vector3 pos) {
            SceneStragyPoint selectSSP = null;
            float minDist = 1000;
            for(int i = 0; i < scenePoints.Count; i++){
                SceneStragyPoint ssp = scenePoints[i];
                float dist = Vector3.Distance(pos, ssp.transform.position);
                if (dist < minDist) {
                    minDist = dist;
                    selectSSP = ssp;
                }
            }
            return selectSSP;
        }

        public void AddTree(SceneTree tree) {
            tree.SetArea(this);
            trees.Add(tree);
        }
        public void AddSceneObject(PresentationBase obj) {
            sceneObjects.Add(obj);
        }

        /// <summary>
        /// Any group string other than "0" is treated as group 1.
        /// </summary>
        public int GetFriendCount(string group) {
            if (group == "0")
                return group0Count;
            else
                return group1Count;
        }

        public int GetEnemyCount(string group) {
            if (group == "0")
                return group1Count;
            else
                return group0Count;
        }

        /// <summary>
        /// When either side is absent, the result is 1 if the asking group has tanks there and 0
        /// otherwise. Example: group 0 with 300 total max HP against group 1 with 200 gives 1.5 for
        /// "0" and about 0.67 for "1".
        /// </summary>
        public float GetForceRatio(string group) {
            if (group0Count == 0 || group1Count == 0) {
                if (group == "0") {
                    if (group0Count > 0)
                        return 1;
                    else
                        return 0;
                }
                else {
                    if (group1Count > 0)
                        return 1;
                    else
                        return 0;
                }
            }
            if (group == "0")
                return forceRatio;
            else
                return 1f / forceRatio;
        }

        /// <summary>
        /// Only living tanks are counted. Scene objects are shown only while the player's area is
        /// this one.
        /// </summary>
        public void Update() {
            float forceRatio0 = 0f, forceRatio1 = 0f;
            group0Count = group1Count = 0;
            for (int i = 0; i < tanks.Count; i++) {
                TankBase tb = tanks[i];
                if (tb.IsAlive()) {
                    if (tb.GetGroup() == "0") {
                        group0Count++;
                        forceRatio0 += tb.maxHP;
                    }
                    else {
                        group1Count++;
                        forceRatio1 += tb.maxHP;
                    }
                }
            }
            if (group1Count > 0 && group0Count > 0)
                forceRatio = forceRatio0 / forceRatio1;
            if (TankPlayer.instance != null && TankPlayer.instance.area == this) {
                ActiveObjects(true);
            }
            else {
                ActiveObjects(false);
            }
        }

        protected bool objectsActivated = true;
        protected bool treeActived = true;
        /// <summary>
        /// objectsActivated starts true, so the first call with false hides the objects; after
        /// that, calls act only when the state changes. Null entries are skipped.
        /// </summary>
        void ActiveObjects(bool b) {
            if (b != objectsActivated) {
                objectsActivated = b;
                for (int i = 0; i < sceneObjects.Count; i++) {
                    if (sceneObjects[i] != null)
                        sceneObjects[i].gameObject.SetActive(objectsActivated);
                }
            }
        }

        public void Clear() {
            tanks.Clear();
        }

        public void AddTank(TankBase tb) {
            tb.SetArea(this);
            tanks.Add(tb);
        }

        /// <summary>
        /// Bounds are inclusive, so a point on a shared edge matches both areas. Callers that stop
        /// at the first match give it to the area with the lower index.
        /// </summary>
        public static bool InArea(Vector3 pos, AIArea area) {
            bool overX = false, overZ = false;
            if (pos.x >= area.xBound1 && pos.x <= area.xBound2) {
                overX = true;
            }
            if (pos.z >= area.zBound1 && pos.z <= area.zBound2) {
                overZ = true;
            }
            return overX && overZ;
        }


        /// <summary>
        /// Collects the other areas reachable from this area's strategy points. It needs every
        /// point's area to be set already, which Start does before calling it.
        /// </summary>
        public void Init() {
            for (int i = 0; i < scenePoints.Count; i++) {
                SceneStragyPoint sp = scenePoints[i];
                for (int j = 0; j < sp.attackableSSP.Length; j++) {
                    SceneStragyPoint assp = sp.attackableSSP[j];
                    if (assp != null && assp.area != this) {
                        if (!attackableArea.Contains(assp.area)) {
                            attackableArea.Add(assp.area);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fixed orthogonal neighbour table for a 3 by 3 grid numbered row by row from the terrain
        /// origin, so index 4 is the centre. Other indices get no neighbours.
        /// </summary>
        public void SetNeighbors(List<AIArea> lst) {
            switch (idx) {
                case 0:
                    neighborAreas.Add(lst[1]);
                    neighborAreas.Add(lst[3]);
                    break;
                case 1:
                    neighborAreas.Add(lst[0]);
                    neighborAreas.Add(lst[2]);
                    neighborAreas.Add(lst[4]);
                    break;
                case 2:
                    neighborAreas.Add(lst[1]);
                    neighborAreas.Add(lst[5]);
                    break;
                case 3:
                    neighborAreas.Add(lst[0]);
                    neighborAreas.Add(lst[6]);
                    neighborAreas.Add(lst[4]);
                    break;
                case 4:
                    neighborAreas.Add(lst[1]);
                    neighborAreas.Add(lst[3]);
                    neighborAreas.Add(lst[5]);
                    neighborAreas.Add(lst[7]);
                    break;
                case 5:
                    neighborAreas.Add(lst[2]);
                    neighborAreas.Add(lst[4]);
                    neighborAreas.Add(lst[8]);
                    break;
                case 6:
                    neighborAreas.Add(lst[3]);
                    neighborAreas.Add(lst[7]);
                    break;
                case 7:
                    neighborAreas.Add(lst[6]);
                    neighborAreas.Add(lst[4]);
                    neighborAreas.Add(lst[8]);
                    break;
                case 8:
                    neighborAreas.Add(lst[5]);
                    neighborAreas.Add(lst[7]);
                    break;
            }
        }
    }

    public List<AIArea> areas = new List<AIArea>();
    public List<SceneStragyPoint> highPriorSSP = new List<SceneStragyPoint>();
    public static TankAIAreaManager instance;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Drops tree lists and area references and clears the static instance, so later static calls
    /// see no manager.
    /// </summary>
    public void OnDestroy() {
        for (int i = 0; i < areas.Count; i++) {
            areas[i].trees = null;
            areas[i] = null;
        }
        areas.Clear();
        instance = null;
    }

    public SceneStragyPoint[] ssps;
    /// <summary>
    /// Awake on the new component sets the static instance; the areas themselves are built later in
    /// Start.
    /// </summary>
    public static void Create() {
        var rootGo = new GameObject("areaManager");
        rootGo.AddComponent<TankAIAreaManager>();
    }

    void Start() {
        areas.Clear();
        // Areas are laid out row by row with rows along z: the area at row i, column j gets index
        // i * gridSize + j.
        float xSize = Terrain.activeTerrain.terrainData.size.x / BattleEnv.instance.ai_areaGridSize;
        float zSize = Terrain.activeTerrain.terrainData.size.z / BattleEnv.instance.ai_areaGridSize;
        int index = 0;
        for (int i = 0; i < BattleEnv.instance.ai_areaGridSize; i++) {
            for (int j = 0; j < BattleEnv.instance.ai_areaGridSize; j++) {
                Vector3 pos = Terrain.activeTerrain.transform.position;
                pos.x += j * xSize;
                pos.z += i * zSize;
                AIArea area = new AIArea(index, pos.x, pos.z, xSize, zSize);
                areas.Add(area);
                index++;
            }
        }
        for (int i = 0; i < BattleEnv.instance.ai_areaGridSize * BattleEnv.instance.ai_areaGridSize; i++) {
            areas[i].SetNeighbors(areas);
        }
        ssps = FindObjectsOfType<SceneStragyPoint>();
        foreach (SceneStragyPoint ssp in ssps) {
            // A point is high priority when it can attack more than one other point. Each point
            // goes to the first area containing it; a point outside every area is not added to any
            // area.
            if (ssp.attackableSSP.Length > 1) {
                highPriorSSP.Add(ssp);
            }
            for (int a = 0; a < areas.Count; a++) {
                AIArea area = areas[a];
                if (AIArea.InArea(ssp.transform.position, area)) {
                    area.scenePoints.Add(ssp);
                    ssp.area = area;
                    break;
                }
            }
        }

        for (int i = 0; i < BattleEnv.instance.ai_areaGridSize * BattleEnv.instance.ai_areaGridSize; i++) {
            areas[i].Init();
        }
    }

    public AIArea GetArea(Vector3 pos) {
        for (int i = 0; i < areas.Count; i++) {
            AIArea area = areas[i];
            if (AIArea.InArea(pos, area)) {
                return area;
            }
        }
        return null;
    }

    float time;
    public void Update() {
        if (LevelManagerBase.GetState() != LevelManagerBase.BattleState.battling) {
            return;
        }
        // time is set 2 seconds ahead of now, so with the 2 second check the refresh runs about
        // every 4 seconds.
        if (Time.time - time > 2) {
            time = Time.time + 2f;
            // Each refresh rebuilds the tank lists from scratch and updates the counts only after
            // all tanks are placed.
            foreach (TankAIAreaManager.AIArea area in areas) {
                area.Clear();
            }
            foreach (TankBase tb in SceneObjectList.tanks) {
                if (tb.IsAlive()) {
                    for (int i = 0; i < areas.Count; i++) {
                        AIArea area = areas[i];
                        if (AIArea.InArea(tb.transform.position, area)) {
                            area.AddTank(tb);
                            break;
                        }
                    }
                }
            }
            foreach (TankAIAreaManager.AIArea area in areas) {
                area.Update();
            }
        }
    }

    /// <summary>
    /// Checks only the first nine areas. An area where only the asking group is present scores
    /// exactly 1 and is left out, so only a strict HP advantage over an enemy that is present
    /// counts.
    /// </summary>
    public List<TankAIAreaManager.AIArea> GetAdvAreas(string group) {
        List<TankAIAreaManager.AIArea> lst = new List<TankAIAreaManager.AIArea>();
        for (int i = 0; i < 3 * 3; i++) {
            AIArea area = areas[i];
            if (area.GetForceRatio(group) > 1) {
                lst.Add(area);
            }
        }
        return lst;
    }

    /// <summary>
    /// Trees registered before Start builds the grid find an empty list and are not stored. With no
    /// manager, an error is logged.
    /// </summary>
    public static void AddTree(SceneTree tree) {
        if (instance != null && instance.areas != null) {
            for (int i = 0; i < instance.areas.Count; i++) {
                Vector3 pos = tree.transform.position;
                AIArea area = instance.areas[i];
                if (AIArea.InArea(pos, area)) {
                    area.AddTree(tree);
                    break;
                }
            }
        }
        else {
            Debug.LogError("error add tree");
        }
    }

    /// <summary>
    /// Uses the same routing as AddTree, but with no manager the object is dropped without a log.
    /// </summary>
    public static void AddSceneObject(PresentationBase obj) {
        if (instance != null && instance.areas != null) {
            for (int i = 0; i < instance.areas.Count; i++) {
                Vector3 pos = obj.transform.position;
                AIArea area = instance.areas[i];
                if (AIArea.InArea(pos, area)) {
                    area.AddSceneObject(obj);
                    break;
                }
            }
        }
    }
}
