/*
 * Flashes a full-screen texture by tweening its alpha, using one lazily spawned pooled object
 * parented to the UI camera. Show plays two flashes and destroys the object after two seconds;
 * Open starts an endless pulse guarded by isLooping; Close fades out from the current alpha, then
 * deactivates. OnDestroy clears m_instance, so the next call spawns a new object.
 */
using UnityEngine;
using System.Collections;

public class UIDamageFullScreen : MonoBehaviour
{
    /// <summary>
    /// True while PlayLoop drives the texture; Open returns early while it is set, and Close acts
    /// only while it is set.
    /// </summary>
    public bool isLooping;

    public static UIDamageFullScreen m_instance;
    public UITexture m_texture;

    public static void Show()
    {
        if (m_instance == null)
        {
            UICamera ui = SystemLoader.uiCamera;
            GameObject go = PoolObjectManager.Spawn("uidamagefull", Vector3.zero);
            Common.AddToParent(go.transform, ui.transform);

            m_instance = go.GetComponent<UIDamageFullScreen>();
        }
        m_instance.Play();
    }

    public static void Open()
    {
        if (m_instance == null)
        {
            UICamera ui = SystemLoader.uiCamera;
            GameObject go = PoolObjectManager.Spawn("uidamagefull", Vector3.zero);
            Common.AddToParent(go.transform, ui.transform);

            m_instance = go.GetComponent<UIDamageFullScreen>();
            
            // Starting at zero makes the first pulse fade in from invisible.
            m_instance.m_texture.alpha = 0;
        }

        if (m_instance.isLooping)
            return;

        m_instance.gameObject.SetActive(true);
        // Stopping coroutines first keeps two loops from driving the same alpha.
        m_instance.StopAllCoroutines();
        m_instance.StartCoroutine(m_instance.PlayLoop());
    }

    public static void Close()
    {
        if (m_instance && m_instance.isLooping)
        {
            m_instance.StopAllCoroutines();
            m_instance.StartCoroutine(m_instance.StopLoop());
        }
    }

    public void Play()
    {
        m_instance.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(_Play());

        // Two seconds equals the four half-second steps of _Play, so the object is destroyed as
        // the last fade ends.
        StartCoroutine(DelayDestroy(2f));
    }

    IEnumerator PlayLoop()
    {
        isLooping = true;
        float interval = 0.5f;
        while (true)
        {
            TweenAlpha.Begin(m_texture.gameObject, interval, 1);
            yield return new WaitForSeconds(interval);
            
            TweenAlpha.Begin(m_texture.gameObject, interval, 0);
            yield return new WaitForSeconds(interval);
        }
    }

    IEnumerator StopLoop()
    {
        isLooping = false;
        float interval = 0.5f;
        // Fade time scales with the current alpha: at alpha 0.6 it takes 0.3 seconds, and at 0 it
        // ends at once.
        TweenAlpha.Begin(m_texture.gameObject, m_texture.alpha * interval, 0);
        yield return new WaitForSeconds(m_texture.alpha * interval);
        m_instance.gameObject.SetActive(false);
    }

    IEnumerator _Play()
    {
        float interval = 0.5f;
        TweenAlpha.Begin(m_texture.gameObject, interval, 1);
        yield return new WaitForSeconds(interval);

        TweenAlpha.Begin(m_texture.gameObject, interval, 0);
        yield return new WaitForSeconds(interval);

        TweenAlpha.Begin(m_texture.gameObject, interval, 1);
        yield return new WaitForSeconds(interval);

        TweenAlpha.Begin(m_texture.gameObject, interval, 0);
        yield return new WaitForSeconds(interval);
    }

    IEnumerator DelayDestroy(float time)
    {
        yield return new WaitForSeconds(time);
        m_instance.gameObject.SetActive(false);
        Destroy(m_instance.gameObject);
    }

    void OnDestroy()
    {
        m_instance = null;
    }
}
