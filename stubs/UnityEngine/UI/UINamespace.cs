// Stand-in for Unity's UnityEngine.UI (uGUI; engine not served here): the game imports the namespace but uses none of
// its types, so it holds only this marker for the namespace to exist.
namespace UnityEngine.UI
{
    internal static class UINamespace
    {
    }
}
