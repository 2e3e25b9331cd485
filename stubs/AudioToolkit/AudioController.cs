// Stand-in for ClockStone Audio Toolkit's AudioController (no sound is made): the static play calls the game uses,
// the list of live AudioObjects they make, the current music, and category volumes.
//
// Every Play makes a new AudioObject on its own GameObject named "AudioObject <audioID>": under parentObj (at its
// position) when one is given, else a root object at the world position (or the origin). Queries read the live
// objects: IsPlaying(audioID) matches the ID exactly; GetPlayingAudioObjectsCountByName(name) counts objects whose
// ID starts with name (the game passes stems such as "commander_killed" for "commander_killed_01");
// GetPlayingAudioObjectsCount(audioID, n) counts objects whose ID has the same first n characters as audioID (the
// game passes the length of the stem, e.g. ("driver_killed_02", 13)). Category volumes start at 1. The state is
// static and lives as long as the process (the objects themselves go with their scene).
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    static readonly List<AudioObject> s_Playing = new List<AudioObject>();
    static readonly Dictionary<string, float> s_CategoryVolumes = new Dictionary<string, float>();
    static AudioObject s_Music;

    public static AudioObject Play(string audioID)
    {
        return Create(audioID, Vector3.zero, null, 1f, 0f);
    }

    public static AudioObject Play(string audioID, Transform parentObj)
    {
        return Create(audioID, (object)parentObj != null ? parentObj.position : Vector3.zero, parentObj, 1f, 0f);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj)
    {
        return Create(audioID, worldPosition, parentObj, 1f, 0f);
    }

    public static AudioObject Play(string audioID, Transform parentObj, float volume, float delay)
    {
        return Create(audioID, (object)parentObj != null ? parentObj.position : Vector3.zero, parentObj, volume, delay);
    }

    // Plays audioID deltaTime seconds after playingAudio has stopped, at playingAudio's place.
    public static AudioObject PlayAfter(string audioID, AudioObject playingAudio, float deltaTime, float volume)
    {
        if ((object)playingAudio == null) return Create(audioID, Vector3.zero, null, volume, deltaTime);
        Transform parent = playingAudio != null ? playingAudio.transform.parent : null;
        Vector3 pos = playingAudio != null ? playingAudio.transform.position : Vector3.zero;
        AudioObject ao = NewObject(audioID, pos, parent);
        ao.BeginAfter(audioID, volume, playingAudio, deltaTime);
        Register(ao);
        return ao;
    }

    // The music track: a new one stops the one before.
    public static AudioObject PlayMusic(string audioID)
    {
        if (s_Music != null) s_Music.Stop();
        s_Music = Create(audioID, Vector3.zero, null, 1f, 0f);
        return s_Music;
    }

    public static bool IsPlaying(string audioID)
    {
        foreach (AudioObject ao in Live())
            if (ao.IsPlaying() && ao.audioID == audioID) return true;
        return false;
    }

    public static int GetPlayingAudioObjectsCountByName(string name)
    {
        int n = 0;
        foreach (AudioObject ao in Live())
            if (ao.IsPlaying() && ao.audioID != null && ao.audioID.StartsWith(name, System.StringComparison.Ordinal)) n++;
        return n;
    }

    public static int GetPlayingAudioObjectsCount(string audioID, int length)
    {
        string stem = audioID.Length > length ? audioID.Substring(0, length) : audioID;
        int n = 0;
        foreach (AudioObject ao in Live())
        {
            if (!ao.IsPlaying() || ao.audioID == null) continue;
            string id = ao.audioID.Length > length ? ao.audioID.Substring(0, length) : ao.audioID;
            if (id == stem) n++;
        }
        return n;
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        s_CategoryVolumes[name] = volume;
    }

    public static float GetCategoryVolume(string name)
    {
        float v;
        return s_CategoryVolumes.TryGetValue(name, out v) ? v : 1f;
    }

    // ---- the live list ----

    static AudioObject Create(string audioID, Vector3 position, Transform parent, float volume, float delay)
    {
        AudioObject ao = NewObject(audioID, position, parent);
        ao.Begin(audioID, volume, delay);
        Register(ao);
        return ao;
    }

    static AudioObject NewObject(string audioID, Vector3 position, Transform parent)
    {
        GameObject go = new GameObject("AudioObject " + audioID);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = position;
        return go.AddComponent<AudioObject>();
    }

    internal static void Register(AudioObject ao)
    {
        if (!s_Playing.Exists(x => ReferenceEquals(x, ao))) s_Playing.Add(ao);
    }

    internal static void Unregister(AudioObject ao)
    {
        s_Playing.RemoveAll(x => ReferenceEquals(x, ao));
    }

    // A copy of the live list (queries may stop objects, which edits the list); destroyed ones are dropped.
    static List<AudioObject> Live()
    {
        s_Playing.RemoveAll(ao => ao == null);
        return new List<AudioObject>(s_Playing);
    }
}
