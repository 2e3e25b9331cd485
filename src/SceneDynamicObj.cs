using UnityEngine;

/// <summary>
/// Marks a scene object that moves or breaks during the battle (everything with a
/// PresentationBase), so it is told apart from the static scenery.
/// </summary>
public class SceneDynamicObj : MonoBehaviour
{
}
