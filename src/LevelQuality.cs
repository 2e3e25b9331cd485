using System;

/// <summary>
/// Fits the battle scene to the settings. Process puts every battle setting into effect once the
/// level has loaded; OnPerformanceChange does it again for those whose effect depends on the
/// performance level (GameSetting's datas.performance): terrain detail and post effects. Effects
/// made later are fitted by EffectLevelManager.
/// </summary>
public static class LevelQuality
{
    public static void Process()
    {
        foreach (BattleSettings.type t in Enum.GetValues(typeof(BattleSettings.type)))
        {
            BattleSettings.ProcessInBattleSetting(t);
        }
    }

    public static void OnPerformanceChange()
    {
        BattleSettings.ProcessInBattleSetting(BattleSettings.type.terrainDetail);
        BattleSettings.ProcessInBattleSetting(BattleSettings.type.postEffect);
    }
}
