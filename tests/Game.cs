using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, as Unity games do: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the engine stand-in's frames while the world outside (sockets, HTTP) answers in real time.
/// </summary>
static class Game
{
    public static void RunUntil(Func<bool> done, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("the game did not get there in " + seconds + " s");
            EngineHost.RunFrames(1);
            Thread.Sleep(2);
        }
    }

    public static void RunFor(double seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            EngineHost.RunFrames(1);
            Thread.Sleep(2);
        }
    }

    public static GameObject Active(string path)
    {
        return GameObject.Find(path);
    }

    public static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }
}
