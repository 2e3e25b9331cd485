using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A battle map's level data asset (Resources/MapData/&lt;Map.ConfigFile&gt;): its marked areas.
/// LevelManagerBase.LoadLevelData draws a capture ring for each flag; the HUD and the minimap
/// place the flag and home icons.
/// </summary>
public class LevelMapData : ScriptableObject
{
    public List<LevelAreaData> areaDatas = new List<LevelAreaData>();
}
