// Stand-in for Unity's terrain (engine not served here): a terrain holds its data (size, a height grid that is flat
// until set, splat weights, trees) and answers height and splat queries from it; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale;
        public float heightScale;
        public Color32 color;
        public Color32 lightmapColor;
        public int prototypeIndex;
    }

    public sealed class TreePrototype
    {
        public GameObject prefab { get; set; }
        public float bendFactor { get; set; }
    }

    public sealed class TerrainData : Object
    {
        // Normalized heights [y, x] over the terrain, 0..1 of size.y.
        float[,] m_Heights = new float[33, 33];
        /// <summary>
        /// Unity throws on a heights block that runs past the grid; this stub clamps each index to
        /// the nearest edge sample instead.
        /// </summary>
        float[,,] m_Alphamaps = new float[16, 16, 1];
        TreeInstance[] m_Trees = new TreeInstance[0];

        public TerrainData()
        {
            for (int y = 0; y < 16; y++)
                for (int x = 0; x < 16; x++)
                    m_Alphamaps[y, x, 0] = 1f;
        }

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        public int heightmapResolution { get { return m_Heights.GetLength(0); } }
        public int alphamapWidth { get { return m_Alphamaps.GetLength(1); } }
        public int alphamapHeight { get { return m_Alphamaps.GetLength(0); } }
        public int alphamapLayers { get { return m_Alphamaps.GetLength(2); } }

        public TreeInstance[] treeInstances
        {
            get { return (TreeInstance[])m_Trees.Clone(); }
            set { m_Trees = value == null ? new TreeInstance[0] : (TreeInstance[])value.Clone(); }
        }

        public TreePrototype[] treePrototypes { get; set; } = new TreePrototype[0];

        public void SetTreeInstance(int index, TreeInstance instance)
        {
            if (index >= 0 && index < m_Trees.Length) m_Trees[index] = instance;
        }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            float[,] r = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    r[y, x] = m_Heights[Mathf.Clamp(yBase + y, 0, heightmapResolution - 1), Mathf.Clamp(xBase + x, 0, heightmapResolution - 1)];
            return r;
        }

        public void SetHeights(int xBase, int yBase, float[,] heights)
        {
            for (int y = 0; y < heights.GetLength(0); y++)
                for (int x = 0; x < heights.GetLength(1); x++)
                    if (yBase + y < heightmapResolution && xBase + x < heightmapResolution) m_Heights[yBase + y, xBase + x] = heights[y, x];
        }

        // Bilinear height (world units above the terrain's origin) at normalized x/z.
        internal float HeightAt(float nx, float nz)
        {
            int res = heightmapResolution;
            float fx = Mathf.Clamp01(nx) * (res - 1), fz = Mathf.Clamp01(nz) * (res - 1);
            int x0 = (int)fx, z0 = (int)fz;
            int x1 = Mathf.Min(x0 + 1, res - 1), z1 = Mathf.Min(z0 + 1, res - 1);
            float tx = fx - x0, tz = fz - z0;
            float h = Mathf.Lerp(Mathf.Lerp(m_Heights[z0, x0], m_Heights[z0, x1], tx), Mathf.Lerp(m_Heights[z1, x0], m_Heights[z1, x1], tx), tz);
            return h * size.y;
        }

        public float[,,] GetAlphamaps(int x, int y, int width, int height)
        {
            int layers = alphamapLayers;
            float[,,] r = new float[height, width, layers];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    for (int l = 0; l < layers; l++)
                        r[j, i, l] = m_Alphamaps[Mathf.Clamp(y + j, 0, alphamapHeight - 1), Mathf.Clamp(x + i, 0, alphamapWidth - 1), l];
            return r;
        }

        public void SetAlphamaps(int x, int y, float[,,] map)
        {
            if (map.GetLength(2) != alphamapLayers)
            {
                float[,,] grown = new float[alphamapHeight, alphamapWidth, map.GetLength(2)];
                m_Alphamaps = grown;
            }
            for (int j = 0; j < map.GetLength(0); j++)
                for (int i = 0; i < map.GetLength(1); i++)
                    for (int l = 0; l < map.GetLength(2); l++)
                        if (y + j < alphamapHeight && x + i < alphamapWidth) m_Alphamaps[y + j, x + i, l] = map[j, i, l];
        }
    }

    public sealed class Terrain : Behaviour
    {
        static readonly List<Terrain> s_Terrains = new List<Terrain>();

        public TerrainData terrainData { get; set; }
        public float detailObjectDistance { get; set; } = 80f;

        internal override void OnAttachedInternal() { s_Terrains.Add(this); }
        internal override void OnDetachedInternal() { s_Terrains.Remove(this); }

        // The first enabled terrain on an active object. A scene without one gets a flat blank terrain (the map's
        // terrain is art, which stays a placeholder).
        public static Terrain activeTerrain
        {
            get
            {
                foreach (Terrain t in s_Terrains) if (t.isActiveAndEnabled) return t;
                // Unity returns null when no terrain is active; this stub builds a flat terrain,
                // with a collider, and returns it.
                GameObject go = new GameObject("Terrain");
                Terrain blank = go.AddComponent<Terrain>();
                blank.terrainData = new TerrainData { name = "New Terrain" };
                go.AddComponent<TerrainCollider>().terrainData = blank.terrainData;
                return blank;
            }
        }

        public static Terrain[] activeTerrains
        {
            get
            {
                List<Terrain> list = new List<Terrain>();
                foreach (Terrain t in s_Terrains) if (t.isActiveAndEnabled) list.Add(t);
                return list.ToArray();
            }
        }

        // The terrain's height under a world position, relative to the terrain's own position (as in Unity).
        public float SampleHeight(Vector3 worldPosition)
        {
            if ((object)terrainData == null) return 0f;
            Vector3 p = worldPosition - transform.position;
            Vector3 s = terrainData.size;
            return terrainData.HeightAt(s.x == 0f ? 0f : p.x / s.x, s.z == 0f ? 0f : p.z / s.z);
        }
    }
}
