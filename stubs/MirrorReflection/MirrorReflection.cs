// Stand-in for the Unity community script MirrorReflection (global namespace; no reflection is rendered): the
// component a level's mirror/water object carries, which the game finds and destroys when leaving a level.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}
