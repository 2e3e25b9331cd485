using UnityEngine;

/// <summary>
/// Fits an effect to the performance level (GameSetting's datas.performance) before it is used.
/// At High it stays as made. Below High its lights are switched off. At Low only its main particle
/// system still emits: the first one in the hierarchy, which is the root's own when the root has
/// one; every other particle system of the effect is stopped with its emission off.
/// </summary>
public static class EffectLevelManager
{
    /// <summary>
    /// Returns the effect it was given, tuned in place.
    /// </summary>
    public static GameObject TuneEffect(GameObject effect)
    {
        if (effect == null)
        {
            return effect;
        }

        GameSetting.SettingData.Performance level = Singleton<GameSetting>.Instance.datas.performance;
        if (level >= GameSetting.SettingData.Performance.High)
        {
            return effect;
        }

        foreach (Light light in effect.GetComponentsInChildren<Light>(true))
        {
            light.enabled = false;
        }

        if (level <= GameSetting.SettingData.Performance.Low)
        {
            ParticleSystem[] systems = effect.GetComponentsInChildren<ParticleSystem>(true);
            for (int i = 1; i < systems.Length; i++)
            {
                ParticleSystem.EmissionModule emission = systems[i].emission;
                emission.enabled = false;
                systems[i].Stop(false);
            }
        }
        return effect;
    }
}
