// Stand-in for Path-o-logical Games' namespace PathologicalGames (PoolManager): the game only names it in a using
// directive (MissileTrigger.cs) and uses nothing from it, so it holds one internal marker type that makes the
// namespace exist; no public API.
namespace PathologicalGames
{
    internal static class NamespaceMarker
    {
    }
}
