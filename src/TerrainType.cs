/// <summary>
/// The ground a terrain texture layer stands for. SceneTexture maps each splat layer of the scene's
/// terrain to one of these; the tank motor reads it for its dust and track effects.
/// </summary>
public enum TerrainType
{
    rock,
    snow,
    concrete,
}
