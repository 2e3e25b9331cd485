/*
 * Requires an AudioSource and a GUITexture on its object; Play has no body.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUITexture))]
public class TestMovie : MonoBehaviour
{
    public TestMovie()
    {
    }

    /// <summary>
    /// Play this instance.
    /// </summary>
    public void Play()
    {
    }
}
