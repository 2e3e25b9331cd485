// Stand-in for hamsterbyte PoolMaster's SmartBufferMode: how a pool that may grow grows and shrinks.
// Disabled (the default): one new instance at a time, no shrinking. DoubleThenHalf: a pool with no idle instance
// doubles its instances (up to maxBuffer), and once all of a template's instances are idle again beyond the
// preloaded count, half of them are destroyed (never below the preloaded count).
namespace hamsterbyte.PoolMaster
{
    public enum SmartBufferMode
    {
        Disabled,
        DoubleThenHalf
    }
}
