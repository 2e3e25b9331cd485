// Stand-in for Sycoforge's Easy Decal namespace ch.sycoforge.Internal: the game only names it in a using
// directive (TankDecalManager.cs) and uses nothing from it, so it holds one internal marker type that makes the
// namespace exist; no public API.
namespace ch.sycoforge.Internal
{
    internal static class NamespaceMarker
    {
    }
}
