// Stand-in for PigeonCoop Toolkit's PigeonCoopToolkit.Effects.Trails.Trail (Better Trails' plain trail; nothing
// is drawn): everything it needs is in TrailRenderer_Base.
namespace PigeonCoopToolkit.Effects.Trails
{
    public class Trail : TrailRenderer_Base
    {
    }
}
