// Stand-in for Unity's UnityEngine.GameObject (engine not served here): a real object tree node with name, tag, layer,
// active state and components; placeholders (objects made from prefabs) make what the code asks for (see EngineHost.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_DontDestroyOnLoad;
        // Not part of a scene: a loaded prefab or an object being cloned (no messages).
        internal bool m_IsAsset;
        // Made from a prefab (described or missing): Find/GetComponent make what is asked for.
        internal bool m_Placeholder;
        // How deep this placeholder sits below the script whose field made it (limits field filling).
        internal int m_PlaceholderDepth;
        internal bool m_PendingDestroy;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            m_Name = name ?? "";
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) World.AddRoot(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }

        public int layer
        {
            get { return m_Layer; }
            // Any integer is kept here; Unity accepts only layers 0 to 31 and logs an error
            // otherwise.
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag in this stub, while Unity throws a UnityException
            // for a tag not defined in the project; only null or empty falls back to "Untagged".
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// Plain string equality here, so an undefined tag just gives false, where Unity also logs
        /// an error for it.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public bool isStatic { get; set; }

        public bool activeSelf { get { return m_ActiveSelf; } }

        // Active along the parent chain, whether or not the tree is in a scene.
        internal bool ActiveInTree
        {
            get
            {
                Transform t = m_Transform;
                while ((object)t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                    t = t.m_Parent;
                }
                return true;
            }
        }

        public bool activeInHierarchy { get { return !m_Destroyed && !m_IsAsset && ActiveInTree; } }

        // Unity 3's name, still used by old code.
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) World.Activate(this);
            else if (was && !now) World.Deactivate(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_Transform.m_Children.ToArray()) t.m_GameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // ---- Components ----

        public Component AddComponent(Type componentType)
        {
            return World.AddComponent(this, componentType, false);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component FindComponent(Type type)
        {
            for (int i = 0; i < m_Components.Count; i++)
            {
                Component c = m_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // A placeholder makes a missing component when the type can be added.
        internal static bool CanAutoAdd(Type type)
        {
            if (type == null || type.IsInterface || type.IsAbstract) return false;
            if (!typeof(Component).IsAssignableFrom(type)) return false;
            if (type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform)) return false;
            return true;
        }

        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            Component c = FindComponent(type);
            // On a placeholder, a missing component of an addable type is created and returned, so
            // the result is not null where Unity would give null.
            if ((object)c == null && m_Placeholder && CanAutoAdd(type)) c = World.AddComponent(this, type, true);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            // Matches the short class name or, unlike Unity, the full namespaced name too.
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            // As in Unity, the object itself is searched whether it is active or not; its children only when active.
            Component c = FindComponent(type);
            if ((object)c == null) c = FindInChildren(this, type, includeInactive);
            if ((object)c == null && m_Placeholder && CanAutoAdd(type)) c = World.AddComponent(this, type, true);
            return c;
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.ActiveInTree) return null;
            Component c = go.FindComponent(type);
            if ((object)c != null) return c;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                c = FindInChildren(child.m_GameObject, type, includeInactive);
                if ((object)c != null) return c;
            }
            return null;
        }

        public Component GetComponentInParent(Type type)
        {
            Transform t = m_Transform;
            while ((object)t != null)
            {
                if (t.m_GameObject.ActiveInTree)
                {
                    Component c = t.m_GameObject.FindComponent(type);
                    if ((object)c != null) return c;
                }
                t = t.m_Parent;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        internal void CollectComponents(Type type, IList<Component> result)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            CollectComponents(type, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<Component> list = new List<Component>();
            CollectComponents(typeof(T), list);
            return Convert<T>(list);
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            List<Component> list = new List<Component>();
            CollectComponents(typeof(T), list);
            foreach (Component c in list) results.Add((T)(object)c);
        }

        internal void CollectInChildren(Type type, bool includeInactive, List<Component> result)
        {
            if (!includeInactive && !ActiveInTree) return;
            CollectComponents(type, result);
            foreach (Transform child in m_Transform.m_Children)
                if (!child.m_GameObject.m_Destroyed) child.m_GameObject.CollectInChildren(type, includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            return Convert<T>(list);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren<T>(false, results); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Transform t = m_Transform;
            while ((object)t != null)
            {
                if (includeInactive || t.m_GameObject.ActiveInTree) t.m_GameObject.CollectComponents(type, list);
                t = t.m_Parent;
            }
            return list.ToArray();
        }

        public Component[] GetComponentsInParent(Type type) { return GetComponentsInParent(type, false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return Convert<T>(new List<Component>(GetComponentsInParent(typeof(T), includeInactive)));
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        static T[] Convert<T>(List<Component> list)
        {
            T[] result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // ---- Messages ----

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Inactive objects receive no messages.
            if (activeInHierarchy)
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                if (Messages.Send(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            Transform t = m_Transform;
            while ((object)t != null && t.m_GameObject.activeInHierarchy)
            {
                foreach (Component c in t.m_GameObject.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.m_Destroyed) continue;
                    if (Messages.Send(mb, methodName, value)) received = true;
                }
                t = t.m_Parent;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = Broadcast(this, methodName, parameter);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        static bool Broadcast(GameObject go, string methodName, object parameter)
        {
            if (!go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                if (Messages.Send(mb, methodName, parameter)) received = true;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (Broadcast(child.m_GameObject, methodName, parameter)) received = true;
            return received;
        }

        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        // ---- Finding ----

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name;
                bool rootOnly = path.StartsWith("/");
                if (rootOnly) path = path.Substring(1);
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject root in World.Roots())
                {
                    if (root.name != first || !root.activeInHierarchy) continue;
                    if (rest == null) return root;
                    Transform t = root.m_Transform.FindPath(rest, false);
                    if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                if (!rootOnly)
                {
                    foreach (GameObject go in World.AllSceneObjects())
                    {
                        if (!go.activeInHierarchy || go.name != first) continue;
                        if (rest == null) return go;
                        Transform t = go.m_Transform.FindPath(rest, false);
                        if ((object)t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in World.AllSceneObjects())
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in World.AllSceneObjects())
                if (go.activeInHierarchy && go.m_Tag == tag) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in World.AllSceneObjects())
                if (go.activeInHierarchy && go.m_Tag == tag) list.Add(go);
            return list.ToArray();
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // Only the mesh's name is set here, where Unity assigns the built-in primitive
            // geometry.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = type.ToString() };
            go.AddComponent<MeshRenderer>();
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>(); break;
            }
            return go;
        }
    }
}
