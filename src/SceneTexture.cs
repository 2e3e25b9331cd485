using UnityEngine;

/// <summary>
/// Scene component of a battle map: what kind of ground each terrain texture layer is (textures,
/// one entry per splat layer, in layer order) and the map's main ground (mainTerrainType, e.g. snow
/// on a winter map, which has no sand dust behind the tanks).
/// </summary>
public class SceneTexture : MonoBehaviour
{
    public static SceneTexture instance;

    public TerrainType mainTerrainType = TerrainType.rock;
    public TerrainType[] textures = new TerrainType[0];

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
