// Stand-in for Unity's coroutine scheduler and yield instructions (engine not served here): a coroutine runs
// to its first yield inside StartCoroutine, then resumes in the frame loop when what it yielded is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly List<IEnumerator> m_Stack = new List<IEnumerator>();
        internal object m_Wait;
        internal int m_YieldFrame;
        internal int m_YieldPass;
        internal float m_ResumeTime;
        internal bool m_Done;

        internal Coroutine() { }
    }

    internal static class Coroutines
    {
        internal enum Pass { Update, EndOfFrame, FixedUpdate }

        static readonly List<Coroutine> s_Running = new List<Coroutine>();
        static int s_PassCounter;

        internal static void Clear()
        {
            foreach (Coroutine c in s_Running) c.m_Done = true;
            s_Running.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.m_Owner = owner;
            c.m_Routine = routine;
            c.m_MethodName = methodName;
            c.m_Stack.Add(routine);
            s_Running.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack[c.m_Stack.Count - 1];
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.RemoveAt(c.m_Stack.Count - 1);
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    c.m_Stack.Add(nested);
                    continue;
                }
                c.m_Wait = current;
                c.m_YieldFrame = Time.frameCount;
                c.m_YieldPass = s_PassCounter;
                WaitForSeconds w = current as WaitForSeconds;
                if (w != null) c.m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
            // Whoever waits on this coroutine goes on at once, as in Unity.
            foreach (Coroutine waiter in s_Running.ToArray())
            {
                if (!waiter.m_Done && ReferenceEquals(waiter.m_Wait, c) && OwnerAlive(waiter))
                {
                    waiter.m_Wait = null;
                    Step(waiter);
                }
            }
        }

        static bool OwnerAlive(Coroutine c)
        {
            return !c.m_Owner.m_Destroyed && c.m_Owner.gameObject.activeInHierarchy;
        }

        static bool Ready(Coroutine c, Pass pass)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return pass == Pass.EndOfFrame && c.m_YieldPass < s_PassCounter;
            if (w is WaitForFixedUpdate) return pass == Pass.FixedUpdate && c.m_YieldPass < s_PassCounter;
            if (pass != Pass.Update) return false;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is WWW) return ((WWW)w).isDone;
            if (Time.frameCount <= c.m_YieldFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_ResumeTime;
            return true;
        }

        // Resumes every coroutine whose wait ends in this pass of the frame.
        internal static void Run(Pass pass)
        {
            s_PassCounter++;
            foreach (Coroutine c in s_Running.ToArray())
            {
                if (c.m_Done) continue;
                if (!OwnerAlive(c))
                {
                    Kill(c);
                    continue;
                }
                if (Ready(c, pass))
                {
                    c.m_Wait = null;
                    Step(c);
                }
            }
        }

        static void Kill(Coroutine c)
        {
            c.m_Done = true;
            s_Running.Remove(c);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (ReferenceEquals(c.m_Owner, owner) && ReferenceEquals(c.m_Routine, routine)) Kill(c);
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine == null) return;
            if (ReferenceEquals(routine.m_Owner, owner)) Kill(routine);
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (ReferenceEquals(c.m_Owner, owner) && c.m_MethodName == methodName) Kill(c);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_Running.ToArray())
                if (ReferenceEquals(c.m_Owner, owner)) Kill(c);
        }
    }
}
