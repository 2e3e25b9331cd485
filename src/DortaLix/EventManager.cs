using System.Collections.Generic;
using System.Threading;

namespace DortaLix
{
    /// <summary>
    /// The game's event bus. FireEvent hands an event at once to everything registered for its
    /// type, in registration order; an event fired from another thread waits for the next Update
    /// on the main thread.
    /// </summary>
    public class EventManager : Singleton<EventManager>
    {
        private readonly Dictionary<GameEventType, List<EventHandle>> handles = new Dictionary<GameEventType, List<EventHandle>>();
        private readonly Queue<Event> pending = new Queue<Event>();
        private readonly int mainThread = Thread.CurrentThread.ManagedThreadId;

        public void Reg(GameEventType type, EventHandleDelegate handle)
        {
            if (handle == null || Find(type, handle) != null)
                return;
            Reg(type, new DefaultHandle(type, handle));
        }

        public void UnReg(GameEventType type, EventHandleDelegate handle)
        {
            EventHandle h = Find(type, handle);
            if (h != null)
                handles[type].Remove(h);
        }

        public void Reg(GameEventType type, EventHandle handle)
        {
            List<EventHandle> list;
            if (!handles.TryGetValue(type, out list))
            {
                list = new List<EventHandle>();
                handles[type] = list;
            }
            if (!list.Contains(handle))
                list.Add(handle);
        }

        public void UnReg(GameEventType type, EventHandle handle)
        {
            List<EventHandle> list;
            if (handles.TryGetValue(type, out list))
                list.Remove(handle);
        }

        public void FireEvent(GameEventType type, params object[] args)
        {
            Event e = new Event(type, args);
            if (Thread.CurrentThread.ManagedThreadId != mainThread)
            {
                lock (pending)
                    pending.Enqueue(e);
                return;
            }
            Dispatch(e);
        }

        /// <summary>
        /// Hands on the events that other threads fired since the last call.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                Event e;
                lock (pending)
                {
                    if (pending.Count == 0)
                        return;
                    e = pending.Dequeue();
                }
                Dispatch(e);
            }
        }

        private void Dispatch(Event e)
        {
            List<EventHandle> list;
            if (!handles.TryGetValue(e.type, out list))
                return;
            // A handler may register or unregister while the event is handed on.
            foreach (EventHandle h in list.ToArray())
            {
                if (list.Contains(h))
                    h.OnEvent(e);
            }
        }

        private EventHandle Find(GameEventType type, EventHandleDelegate handle)
        {
            List<EventHandle> list;
            if (!handles.TryGetValue(type, out list))
                return null;
            foreach (EventHandle h in list)
            {
                DefaultHandle d = h as DefaultHandle;
                if (d != null && d.handle == handle)
                    return h;
            }
            return null;
        }
    }
}
