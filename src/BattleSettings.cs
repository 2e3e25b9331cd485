using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle options of the settings panel. Each option is a number: a switch is 1 or 0 and a
/// slider value lies in its option's range; a panel slider's 0..1 position maps linearly onto that
/// range and back. The values live in GameSetting's data, so they are saved with it, and a change
/// takes effect at once in the running game.
/// </summary>
public static class BattleSettings
{
    public enum type
    {
        autoPerformance,
        postEffect,
        shadow,
        animateTrack,
        terrainDetail,
        HDTerrain,
        aimLock,
        energySave,
        detailedTank,
        standardMove,
        camSensitive,
        snipeCamSensitive,
        snipeCamLockedSensitive,
        lockSensitive,
        stopTurnSensitive,
        bgmVolume,
        engineVolume,
        fireVolume,
        voiceVolume,
    }

    // Sensitivities scale UIAiming's camera speeds and its lock radius, whose own default is 1.
    private const float SensitiveMin = 0.2f;
    private const float SensitiveMax = 1.8f;
    private const float SensitiveDefault = 1f;

    // Volumes are audio category volumes.
    private const float VolumeMin = 0f;
    private const float VolumeMax = 1f;
    private const float VolumeDefault = 1f;

    // Frame rates with and without energy saving.
    private const int EnergySaveFrameRate = 30;
    private const int NormalFrameRate = 60;

    // Share of the terrain's own detail distance that is drawn at each performance level (Low,
    // Medium, High).
    private static readonly float[] DetailScale = { 0.25f, 0.5f, 1f };

    // Unity's standard image effects, the camera post effects that the postEffect switch governs.
    private const string PostEffectNamespace = "UnityStandardAssets.ImageEffects";

    private static Terrain detailTerrain;
    private static float detailDistance;
    private static readonly List<Behaviour> postEffectsOff = new List<Behaviour>();

    /// <summary>
    /// Reads the stored settings and puts every option into effect.
    /// </summary>
    public static void LoadFromConfig()
    {
        Singleton<GameSetting>.Instance.Init();
        foreach (type t in Enum.GetValues(typeof(type)))
        {
            ProcessInBattleSetting(t);
        }
    }

    public static bool GetBool(type t)
    {
        return GetFloat(t) != 0f;
    }

    public static float GetFloat(type t)
    {
        float value;
        if (Singleton<GameSetting>.Instance.datas.battleSettings.TryGetValue(t.ToString(), out value))
        {
            return value;
        }
        return DefaultValue(t);
    }

    /// <summary>
    /// The slider position, 0..1, that shows value.
    /// </summary>
    public static float GetRangeFromValue(type t, float value)
    {
        return Mathf.InverseLerp(MinValue(t), MaxValue(t), value);
    }

    /// <summary>
    /// Sets a switch. save also writes the preferences file now; otherwise the next
    /// GamePlayerPrefs.Save does.
    /// </summary>
    public static void UpdateValue(type t, bool value, bool save)
    {
        UpdateValue(t, value ? 1f : 0f, save);
    }

    /// <summary>
    /// Sets an option from a slider position, 0..1 (a switch's range is 0..1 too), puts it into
    /// effect and stores it; save as above.
    /// </summary>
    public static void UpdateValue(type t, float range, bool save)
    {
        Singleton<GameSetting>.Instance.datas.battleSettings[t.ToString()] = Mathf.Lerp(MinValue(t), MaxValue(t), range);
        ProcessInBattleSetting(t);
        Singleton<GameSetting>.Instance.Save(save);
    }

    /// <summary>
    /// Puts one option into effect in the running game. aimLock, detailedTank and autoPerformance
    /// are read where they are used (UIAiming, TankFactory, FPS); the volumes are set by the
    /// settings panel's sliders; shadow, animateTrack, HDTerrain and stopTurnSensitive are only
    /// kept, as nothing in the game or the engine stand-in applies them.
    /// </summary>
    public static void ProcessInBattleSetting(type t)
    {
        switch (t)
        {
            case type.terrainDetail:
                ApplyTerrainDetail();
                break;
            case type.postEffect:
                ApplyPostEffect();
                break;
            case type.energySave:
                Application.targetFrameRate = GetBool(t) ? EnergySaveFrameRate : NormalFrameRate;
                break;
            case type.standardMove:
                // GetInstance, not Instance, which would make a SystemLoader when there is none.
                SystemLoader loader = SystemLoader.GetInstance();
                if (loader != null)
                {
                    loader.standardRotate = GetBool(t);
                }
                break;
            case type.camSensitive:
                UIAiming.camSensitive = GetFloat(t);
                break;
            case type.snipeCamSensitive:
                UIAiming.snipeCamSensitive = GetFloat(t);
                break;
            case type.snipeCamLockedSensitive:
                UIAiming.camLockedSensitive = GetFloat(t);
                break;
            case type.lockSensitive:
                UIAiming.lockSensitive = GetFloat(t);
                break;
        }
    }

    /// <summary>
    /// Terrain details (grass) are drawn out to the terrain's own distance, scaled down by the
    /// performance level, or not at all when switched off. The terrain's own distance is taken the
    /// first time a terrain is seen, before anything here changes it.
    /// </summary>
    private static void ApplyTerrainDetail()
    {
        Terrain terrain = Terrain.activeTerrain;
        if (terrain == null)
        {
            return;
        }
        if (terrain != detailTerrain)
        {
            detailTerrain = terrain;
            detailDistance = terrain.detailObjectDistance;
        }
        if (GetBool(type.terrainDetail))
        {
            int level = Mathf.Clamp((int)Singleton<GameSetting>.Instance.datas.performance, 0, DetailScale.Length - 1);
            terrain.detailObjectDistance = detailDistance * DetailScale[level];
        }
        else
        {
            terrain.detailObjectDistance = 0f;
        }
    }

    /// <summary>
    /// Post effects run only when switched on and the performance level is above Low. Switching
    /// them off disables the enabled image effects on the active cameras; switching them on again
    /// enables only those, so effects that the game itself keeps off stay off.
    /// </summary>
    private static void ApplyPostEffect()
    {
        bool on = GetBool(type.postEffect) && Singleton<GameSetting>.Instance.datas.performance > GameSetting.SettingData.Performance.Low;
        if (on)
        {
            foreach (Behaviour effect in postEffectsOff)
            {
                if (effect != null)
                {
                    effect.enabled = true;
                }
            }
            postEffectsOff.Clear();
            return;
        }

        foreach (Camera cam in Camera.allCameras)
        {
            foreach (Behaviour effect in cam.GetComponents<Behaviour>())
            {
                if (effect.enabled && effect.GetType().Namespace == PostEffectNamespace)
                {
                    effect.enabled = false;
                    postEffectsOff.Add(effect);
                }
            }
        }
    }

    private static float DefaultValue(type t)
    {
        switch (t)
        {
            case type.HDTerrain:
            case type.energySave:
                return 0f;
            case type.camSensitive:
            case type.snipeCamSensitive:
            case type.snipeCamLockedSensitive:
            case type.lockSensitive:
            case type.stopTurnSensitive:
                return SensitiveDefault;
            case type.bgmVolume:
            case type.engineVolume:
            case type.fireVolume:
            case type.voiceVolume:
                return VolumeDefault;
            default:
                return 1f;
        }
    }

    private static float MinValue(type t)
    {
        switch (t)
        {
            case type.camSensitive:
            case type.snipeCamSensitive:
            case type.snipeCamLockedSensitive:
            case type.lockSensitive:
            case type.stopTurnSensitive:
                return SensitiveMin;
            case type.bgmVolume:
            case type.engineVolume:
            case type.fireVolume:
            case type.voiceVolume:
                return VolumeMin;
            default:
                return 0f;
        }
    }

    private static float MaxValue(type t)
    {
        switch (t)
        {
            case type.camSensitive:
            case type.snipeCamSensitive:
            case type.snipeCamLockedSensitive:
            case type.lockSensitive:
            case type.stopTurnSensitive:
                return SensitiveMax;
            case type.bgmVolume:
            case type.engineVolume:
            case type.fireVolume:
            case type.voiceVolume:
                return VolumeMax;
            default:
                return 1f;
        }
    }
}
