// Stand-in for RakNet's static class RakNet.RakNet (C# binding): only GetTime, a millisecond clock.
using System.Diagnostics;

namespace RakNet
{
    public static class RakNet
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Milliseconds since the clock started (first use in this process).</summary>
        public static ulong GetTime()
        {
            return (ulong)clock.ElapsedMilliseconds;
        }
    }
}
