using UnityEngine;

/// <summary>
/// 只用来标记一个物体是需要预加载的
/// </summary>
public class PreLoaded : MonoBehaviour 
{
    /// <summary>
    /// Only stored here; other code decides how it is used.
    /// </summary>
    public bool always = false;
}
