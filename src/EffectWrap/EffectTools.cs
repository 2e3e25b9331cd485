using UnityEngine;

namespace EffectWrap
{
    /// <summary>
    /// Stops an effect before its object goes back to a pool: every particle system on the object
    /// and below it, active or not, stops, and so does every audio source. Trails are cleared by
    /// the caller.
    /// </summary>
    public class EffectTools : Singleton<EffectTools>
    {
        public void StopEffect(GameObject effect)
        {
            if (effect == null)
            {
                return;
            }
            foreach (ParticleSystem system in effect.GetComponentsInChildren<ParticleSystem>(true))
            {
                system.Stop(false);
            }
            foreach (AudioSource source in effect.GetComponentsInChildren<AudioSource>(true))
            {
                source.Stop();
            }
        }
    }
}
