/*
 * Keeps a locked stack of RakNet bit streams for packet building: Init tops it up to sixteen,
 * GetBitStream pops one or makes a new one when the stack is empty, and Recall resets a stream and
 * pushes it back.
 */
using System.Collections.Generic;
using RakNet;

/// <summary>
/// Reuses the bit streams that packets are built in. Streams come back empty.
/// </summary>
public static class BitStreamPool
{
    private const int InitialCount = 16;
    private static readonly Stack<BitStream> pool = new Stack<BitStream>();

    public static void Init()
    {
        lock (pool)
        {
            while (pool.Count < InitialCount)
                pool.Push(new BitStream());
        }
    }

    public static BitStream GetBitStream()
    {
        lock (pool)
        {
            if (pool.Count > 0)
                return pool.Pop();
        }
        return new BitStream();
    }

    public static void Recall(BitStream bs)
    {
        if (bs == null)
            return;
        bs.Reset();
        lock (pool)
        {
            // A stream recalled twice is stacked once, so two later callers never get the same
            // stream.
            if (!pool.Contains(bs))
                pool.Push(bs);
        }
    }
}
