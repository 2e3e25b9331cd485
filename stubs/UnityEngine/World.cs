// Stand-in for Unity's player loop (engine not served here): the one world that holds the scene roots, the scripts,
// pending destroys, scene registrations and loads, and runs frames (see EngineHost.cs for the host's calls).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly InvokeList Invokes = new InvokeList();
        static readonly List<Action> s_Later = new List<Action>();

        internal static float FrameStep = 1f / 30f;

        // The thread that runs the frames (known from the first frame on).
        static int s_MainThreadId;

        internal static bool IsMainThread
        {
            get { return s_MainThreadId == 0 || s_MainThreadId == Environment.CurrentManagedThreadId; }
        }

        // Placeholder fields are filled at most this many levels below the first placeholder script.
        const int MaxPlaceholderDepth = 4;

        // ---- Roots and traversal ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) { s_Roots.Remove(go); }

        internal static int RootIndex(GameObject go) { return s_Roots.IndexOf(go); }

        internal static GameObject[] Roots() { return s_Roots.ToArray(); }

        // Every live scene object, roots in order, each tree depth first.
        internal static List<GameObject> AllSceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in s_Roots) Collect(root, list);
            return list;
        }

        internal static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.m_Destroyed) return;
            list.Add(go);
            foreach (Transform c in go.m_Transform.m_Children) Collect(c.m_GameObject, list);
        }

        // ---- Scripts ----

        internal static void Register(MonoBehaviour mb)
        {
            if (mb.m_Registered) return;
            mb.m_Registered = true;
            s_Behaviours.Add(mb);
        }

        static void Unregister(MonoBehaviour mb)
        {
            if (!mb.m_Registered) return;
            mb.m_Registered = false;
            s_Behaviours.Remove(mb);
        }

        // 'fill': a component that a placeholder is taken to hold (GetComponent on it) gets its null reference fields
        // filled; one that the game's code adds keeps Unity's defaults.
        internal static Component AddComponent(GameObject go, Type type, bool fill)
        {
            if ((object)go == null || go.m_Destroyed) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && (object)go.FindComponent(t) == null && GameObject.CanAutoAdd(t)) AddComponent(go, t, fill);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            Attach(go, c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                InitSerializedFields(mb);
                // Unity never creates objects to fill a script's null reference fields, but this
                // stub does so when the object is a placeholder and the caller passes fill as
                // true.
                if (go.m_Placeholder && fill) FillPlaceholderFields(mb, null);
                if (!go.m_IsAsset)
                {
                    Register(mb);
                    if (go.activeInHierarchy && !s_HoldAwake) AwakeAndEnable(mb);
                }
            }
            return c;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.m_GameObject = go;
            go.m_Components.Add(c);
            c.OnAttachedInternal();
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
                if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = true;
                QueueStart(mb);
                Messages.Call(mb, "OnEnable");
            }
        }

        static void QueueStart(MonoBehaviour mb)
        {
            if (mb.m_Started || mb.m_StartQueued) return;
            mb.m_StartQueued = true;
            s_StartQueue.Add(mb);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_OnEnableCalled) return;
            mb.m_OnEnableCalled = false;
            Messages.Call(mb, "OnDisable");
        }

        // The object (already active in the hierarchy) and its active children wake up: Awake, then OnEnable, per script.
        internal static void Activate(GameObject go)
        {
            if (s_HoldAwake || go.m_Destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                Register(mb);
                if (!go.activeInHierarchy) return;
                AwakeAndEnable(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
        }

        // The object and its children that were active go inactive: OnDisable, and their coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                Disable(mb);
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || mb.m_Destroyed || !mb.m_Registered) return;
            if (s_HoldAwake || !mb.gameObject.activeInHierarchy) return;
            if (mb.m_Enabled)
            {
                if (!mb.m_Awoken) AwakeAndEnable(mb);
                else if (!mb.m_OnEnableCalled)
                {
                    mb.m_OnEnableCalled = true;
                    QueueStart(mb);
                    Messages.Call(mb, "OnEnable");
                }
            }
            else Disable(mb);
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj.m_Destroyed) return;
            if (t > 0f)
            {
                s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
                return;
            }
            if (!s_PendingDestroy.Contains(obj)) s_PendingDestroy.Add(obj);
            GameObject go = obj as GameObject;
            if ((object)go != null) go.m_PendingDestroy = true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Transform tr = obj as Transform;
            if ((object)tr != null)
            {
                Debug.LogError("Can't destroy Transform component of '" + tr.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(go, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed) Disable(mb);
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.m_Destroyed && mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if ((object)parent != null) parent.m_Children.Remove(go.m_Transform);
            else RemoveRoot(go);
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components.ToArray()) Forget(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Disable(mb);
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
            }
            if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            Forget(c);
        }

        static void Forget(Component c)
        {
            if (c.m_Destroyed) return;
            c.m_Destroyed = true;
            c.OnDetachedInternal();
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                Unregister(mb);
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
            }
        }

        static void ProcessDestroys()
        {
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (Time.time >= s_DelayedDestroy[i].Value)
                {
                    Object o = s_DelayedDestroy[i].Key;
                    s_DelayedDestroy.RemoveAt(i);
                    ScheduleDestroy(o, 0f);
                }
            }
            for (int round = 0; round < 10 && s_PendingDestroy.Count > 0; round++)
            {
                Object[] now = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in now) DestroyNow(o);
            }
        }

        // ---- Placeholders ----

        internal static GameObject MakePlaceholderChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, true);
            child.m_IsAsset = parent.m_IsAsset;
            child.m_Placeholder = true;
            child.m_PlaceholderDepth = parent.m_PlaceholderDepth;
            child.m_Layer = parent.m_Layer;
            child.m_Transform.m_Parent = parent.m_Transform;
            parent.m_Transform.m_Children.Add(child.m_Transform);
            return child;
        }

        static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        // As Unity's serializer does for a new script: null serialized arrays and lists become empty, null
        // [Serializable] class fields of the game get a new instance.
        static void InitSerializedFields(MonoBehaviour mb)
        {
            for (Type t = mb.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerializedField(f) || f.GetValue(mb) != null) continue;
                    Type ft = f.FieldType;
                    object value = null;
                    try
                    {
                        if (ft.IsArray && ft.GetArrayRank() == 1) value = Array.CreateInstance(ft.GetElementType(), 0);
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                        else if (IsGameSerializableClass(ft)) value = Activator.CreateInstance(ft, true);
                    }
                    catch (Exception)
                    {
                        value = null;
                    }
                    if (value != null) f.SetValue(mb, value);
                }
            }
        }

        static bool IsGameSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || typeof(Object).IsAssignableFrom(t)) return false;
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return false;
            string ns = t.Namespace ?? "";
            return t.Assembly != typeof(object).Assembly && ns != "System" && !ns.StartsWith("System.");
        }

        // Null serialized Component/GameObject fields of a script on a placeholder get a placeholder child named after the
        // field, but for those in 'keep' (set to null by a prefab description); a field of a game script type that the
        // object itself holds gets that script.
        internal static void FillPlaceholderFields(MonoBehaviour mb, ICollection<FieldInfo> keep)
        {
            GameObject go = mb.m_GameObject;
            if (go.m_PlaceholderDepth >= MaxPlaceholderDepth) return;
            for (Type t = mb.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerializedField(f) || (keep != null && keep.Contains(f))) continue;
                    Type ft = f.FieldType;
                    bool isGo = ft == typeof(GameObject);
                    bool isTransform = ft == typeof(Transform);
                    if (!isGo && !isTransform && !GameObject.CanAutoAdd(ft)) continue;
                    if (f.GetValue(mb) != null) continue;
                    if (mb.m_Destroyed || go.m_Destroyed) return;
                    // A field of one of the game's own script types that the object itself holds refers to that one
                    // (a tank's helper script pointing at the tank), as the prefab's author would have wired it.
                    if (!isGo && !isTransform && ft.Assembly != typeof(GameObject).Assembly)
                    {
                        Component own = go.FindComponent(ft);
                        if ((object)own != null)
                        {
                            f.SetValue(mb, own);
                            continue;
                        }
                    }
                    Transform existing = go.m_Transform.FindPath(f.Name, false);
                    GameObject child;
                    if ((object)existing != null) child = existing.m_GameObject;
                    else
                    {
                        child = MakePlaceholderChild(go, f.Name);
                        child.m_PlaceholderDepth = go.m_PlaceholderDepth + 1;
                    }
                    object value;
                    if (isGo) value = child;
                    else if (isTransform) value = child.m_Transform;
                    else value = child.GetComponent(ft);
                    f.SetValue(mb, value);
                }
            }
        }

        // ---- Frame loop ----

        // Runs at the start of the next frame (service stand-ins answer "later", as their real services do).
        internal static void Later(Action action) { s_Later.Add(action); }

        static void RunLater()
        {
            Action[] now = s_Later.ToArray();
            s_Later.Clear();
            foreach (Action a in now)
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void RunStarts()
        {
            for (int round = 0; round < 100 && s_StartQueue.Count > 0; round++)
            {
                MonoBehaviour[] queue = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                foreach (MonoBehaviour mb in queue)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Destroyed || mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    object r = Messages.Call(mb, "Start");
                    System.Collections.IEnumerator routine = r as System.Collections.IEnumerator;
                    if (routine != null) Coroutines.Start(mb, routine, "Start");
                }
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                MethodInfo m = Messages.Find(mb.GetType(), message, 0);
                if (m != null) Messages.Invoke(m, mb, null);
            }
        }

        internal static void RunFrame()
        {
            s_MainThreadId = Environment.CurrentManagedThreadId;
            Time.BeginFrame(FrameStep);
            Input.BeginFrame();
            Scenes.ProcessLoads();
            RunLater();
            RunStarts();
            while (Time.NextFixedStep())
            {
                CallAll("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                Coroutines.Run(Coroutines.Pass.FixedUpdate);
            }
            Time.EndFixedSteps();
            RunStarts();
            CallAll("Update");
            Invokes.Run();
            Coroutines.Run(Coroutines.Pass.Update);
            CallAll("LateUpdate");
            Coroutines.Run(Coroutines.Pass.EndOfFrame);
            ProcessDestroys();
        }

        // Sends a message to every script on an active object (OnLevelWasLoaded, OnApplicationFocus...).
        internal static void SendToAll(string message, object arg)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) continue;
                if (!Messages.Has(mb, message)) continue;
                Messages.Call(mb, message, arg == null ? null : new object[] { arg });
            }
        }

        // While a scene's roots are made, Awake/OnEnable wait until all of them exist (as in a Unity scene load).
        static bool s_HoldAwake;

        internal static void RunSceneCreation(Action create)
        {
            s_HoldAwake = true;
            try
            {
                create();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_HoldAwake = false;
            }
            foreach (GameObject root in s_Roots.ToArray()) Activate(root);
        }

        // Drops every scene object not kept by DontDestroyOnLoad (a Single scene load).
        internal static void UnloadSceneRoots()
        {
            foreach (GameObject root in s_Roots.ToArray())
                if (!root.m_DontDestroyOnLoad && !root.m_Destroyed) DestroyGameObject(root);
        }

        internal static void Reset()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                try
                {
                    DestroyGameObject(root);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_Roots.Clear();
            foreach (MonoBehaviour mb in s_Behaviours) mb.m_Registered = false;
            s_Behaviours.Clear();
            s_StartQueue.Clear();
            s_Later.Clear();
            s_HoldAwake = false;
            s_PendingDestroy.Clear();
            s_DelayedDestroy.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            Scenes.Reset();
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            Random.ResetState();
            Physics.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            Camera.Reset();
        }
    }

    // Invoke / InvokeRepeating timers, on scaled time.
    internal sealed class InvokeList
    {
        sealed class Entry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
            public bool cancelled;
        }

        readonly List<Entry> m_Entries = new List<Entry>();

        internal void Add(MonoBehaviour owner, string method, float delay, float repeat)
        {
            Entry e = new Entry();
            e.owner = owner;
            e.method = method;
            e.time = Time.time + Mathf.Max(0f, delay);
            e.repeat = repeat;
            m_Entries.Add(e);
        }

        internal void Cancel(MonoBehaviour owner, string method)
        {
            foreach (Entry e in m_Entries)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
            m_Entries.RemoveAll(e => e.cancelled);
        }

        internal bool IsInvoking(MonoBehaviour owner, string method)
        {
            foreach (Entry e in m_Entries)
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) return true;
            return false;
        }

        internal void Clear() { m_Entries.Clear(); }

        internal void Run()
        {
            Entry[] due = m_Entries.FindAll(e => !e.cancelled && e.time <= Time.time).ToArray();
            Array.Sort(due, (a, b) => a.time.CompareTo(b.time));
            foreach (Entry e in due)
            {
                if (e.cancelled) continue;
                if (e.owner.m_Destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.repeat > 0f) e.time += e.repeat;
                else e.cancelled = true;
                MethodInfo m = Messages.Find(e.owner.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Messages.Invoke(m, e.owner, null);
            }
            m_Entries.RemoveAll(e => e.cancelled);
        }
    }
}
