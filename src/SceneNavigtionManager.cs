/*
 * Samples the active terrain on a square grid with stepLen spacing. It marks cells that a
 * Default-layer collider covers or that lie off the navmesh, then finds which marked cells sit on
 * the border of a marked region. CaculateNavMesh builds every NavigationPoint in a first pass and
 * only then calls RemoveInside on each, because that step reads the four neighbours' positions,
 * which must already be set. A zero position stands for an unmarked cell throughout.
 */
using UnityEngine;

public class SceneNavigtionManager : MonoBehaviour {
    public class NavigationPoint {
        public Vector3 position;
        public Vector3 edgePos;
        public NavigationObjType type;
        /// <summary>
        /// Column and row indices of the point in navPoints.
        /// </summary>
        public int w;
        public int l;

        public NavigationPoint(int w, int l) {
            this.w = w;
            this.l = l;
        }

        /// <summary>
        /// A marked point whose four in-grid neighbours are all marked is interior and is left as
        /// it is. Any other marked point looks up its nearest navmesh edge and becomes an edge point.
        /// Unmarked points keep a zero position.
        /// </summary>
        public static void RemoveInside(NavigationPoint point, NavigationPoint[,] navPoints) {
            bool hasLeft = true;
            bool hasRight = true;
            bool hasUp = true;
            bool hasDown = true;
            if (point.w - 1 < 0) {
                hasLeft = false;
            }
            // Neighbours outside the grid are not counted, so a border point whose in-grid
            // neighbours are all marked is still treated as interior; a corner point checks only
            // two neighbours.
            if (point.w + 1 >= navPoints.GetLength(0)) {
                hasRight = false;
            }
            if (point.l - 1 < 0) {
                hasDown = false;
            }
            if (point.l + 1 >= navPoints.GetLength(1)) {
                hasUp = false;
            }
            int count = 0;
            int blockCount = 0;
            if (hasLeft) {
                count++;
                if (navPoints[point.w - 1, point.l].position != Vector3.zero) {
                    blockCount++;
                }
            }
            if (hasRight) {
                count++;
                if (navPoints[point.w + 1, point.l].position != Vector3.zero) {
                    blockCount++;
                }
            }
            if (hasUp) {
                count++;
                if (navPoints[point.w, point.l + 1].position != Vector3.zero) {
                    blockCount++;
                }
            }
            if (hasDown) {
                count++;
                if (navPoints[point.w, point.l - 1].position != Vector3.zero) {
                    blockCount++;
                }
            }
            if (point.position == Vector3.zero || count == blockCount) return;
            NavMeshHit hit;
            if (NavMesh.FindClosestEdge(point.position, out hit, -1)) {
                point.edgePos = hit.position;
                point.type = NavigationObjType.edge;
                // debuged is static and only increases here, so at most 20 edge hits are logged in
                // total.
                if (debuged < 20) {
                    debuged++;
                    Debug.Log(hit.mask + "  " + hit.position);
                }
            }
        }
    }

    public static NavigationPoint[,] navPoints;
    public static int debuged = 0;
    public static float stepLen = 6f;
    public static void CaculateNavMesh() {
        Terrain ter = Terrain.activeTerrain;
        if (ter != null) {
            float width = ter.terrainData.size.x;
            float height = ter.terrainData.size.z;
            Vector3 terPos = ter.transform.position;

            // The grid starts at the terrain origin and covers whole steps only: a terrain 1000
            // units wide gives floor(1000 / 6) = 166 columns, the last at 990.
            int w = Mathf.FloorToInt(width / stepLen);
            int l = Mathf.FloorToInt(height / stepLen);

            navPoints = new NavigationPoint[w, l];

            Vector3 worldPos = Vector3.zero;
            RaycastHit rhit = new RaycastHit();
            int mLen = 0;

            for (int i = 0; i < l; i++) {
                float worldZ = i * stepLen;
                for (int j = 0; j < w; j++) {
                    NavigationPoint np = new NavigationPoint(j, i);
                    navPoints[j, i] = np;
                    float worldX = j * stepLen;
                    worldPos = terPos;
                    worldPos.x += worldX;
                    worldPos.z += worldZ;
                    float y = ter.SampleHeight(worldPos);
                    Vector3 worldPos2 = worldPos;
                    worldPos2.y = y + ter.transform.position.y;
                    // A hit within 20 units above or below the terrain surface marks the cell as a
                    // block at the hit's height.
                    if (Physics.Linecast(worldPos2 + Vector3.up * 20, worldPos2 - Vector3.up * 20, out rhit, 1 << LayerMask.NameToLayer("Default"))) {
                        worldPos2.y = rhit.point.y;
                        np.type = NavigationObjType.block;
                        mLen++;
                        np.position = worldPos2;
                    }
                    else {

                        NavMeshHit nh;
                        // When there is no collider, a cell is marked as high terrain if no
                        // navmesh point lies within 2 units. Cells that pass both checks keep a
                        // zero position and the enum's default type.
                        if (!NavMesh.SamplePosition(worldPos2, out nh, 2, -1)) {
                            np.type = NavigationObjType.highTerrain;
                            mLen++;
                            np.position = worldPos2;
                        }
                    }
                }
            }

            for (int i = 0; i < l; i++) {
                for (int j = 0; j < w; j++) {
                    NavigationPoint point = navPoints[j, i];
                    NavigationPoint.RemoveInside(point, navPoints);
                }
            }
        }
    }
}
