// Stand-in for the host that runs Unity's player (engine not served here): the host API (NOT Unity's own API) that the
// start program and the tests call to play Unity's role.
//
//   EngineHost.RegisterScene(name, createRoots)  what to create when the scene 'name' loads (build index = registration
//                                                order); a load of any other name loads an empty scene. As in a Unity
//                                                scene, Awake/OnEnable of what createRoots makes run only after it
//                                                returns, so it may set the scripts' fields first (then
//                                                OnLevelWasLoaded, except for the first scene; Start follows in that
//                                                same frame).
//   EngineHost.RunFrames(count)                  runs whole frames: pending scene load, Start, FixedUpdate, Update,
//                                                Invoke, coroutines, LateUpdate, WaitForEndOfFrame, end-of-frame destroys.
//   EngineHost.Reset()                           a fresh world: destroys every object (OnDisable/OnDestroy run), clears
//                                                time, Invokes, coroutines, scene registrations, loaded Resources,
//                                                input, screen size and physics; PlayerPrefs stay on disk and are reloaded.
//   EngineHost.FrameStep                         seconds per frame (default 1/30); Time.* follow it, never the wall clock.
//                                                Reset keeps it.
// Small extras:
//   EngineHost.SetKey(KeyCode, bool) / SetMouseButton(int, bool) / MousePosition / SetAxis(name, value) /
//   SetTouches(params Touch[])                   the Input state seen from the next frame on (Down/Up are frame edges).
//   EngineHost.InternetReachability              what Application.internetReachability answers (LAN by default).
//   EngineHost.SendApplicationFocus(bool)        sends OnApplicationFocus(bool) to the scripts of active objects.
//   EngineHost.QuitRequested                     set once the game called Application.Quit.
//
// Placeholders and prefab descriptions (Resources):
//   - Resources.Load of a path with a "<path>.prefab" file under Resources/ gives a template GameObject outside the
//     scene (no messages) built from its lines (types by simple or full name over all loaded assemblies; '#' lines
//     and blank lines ignored):
//       path/below/root: ComponentType, ComponentType     the object (root = empty path) holds these components
//       path: ComponentType.field = <value>               sets a serialized field of that component (added if missing)
//       path: GameObject.active = false                   the object starts hidden (also GameObject.tag, .layer)
//     A value is JSON (a bare word is a string): a number, string, true/false, an enum by name or number, a struct
//     or [Serializable] class as an object of its fields ({"x": 1, "y": 2, "z": 0}), a list [ ... ]; a GameObject,
//     Transform or Component field takes the path of an object of the prefab ("" is the root) and gets that object,
//     its transform or its component of the field's type; null keeps the field null. Example:
//       menuUI: UIMenu.buttons = ["tabs/main", "tabs/chat"]
//     No file, and no text file when no type or typeof(Object) is asked: a bare template named after the last part.
//   - Resources.Load of a path with a "<path>.asset" file gives a ScriptableObject: the first line names its type,
//     the rest is a JSON object of its fields, as above (e.g. MapData/<ConfigFile>.asset holds a LevelMapData).
//   - Objects of a template (and their clones, and children made on them) are placeholders: transform.Find/FindChild
//     makes a missing child; GetComponent<T>/GetComponent(Type)/GetComponentInChildren add a T to the object when
//     none is found (concrete Component types only; interfaces and abstract types answer null).
//   - A script that a description declares, or that GetComponent adds to a placeholder, gets the null serialized
//     fields (public or [SerializeField], not static/readonly/[NonSerialized]) of a GameObject, Transform or concrete
//     Component type that no line sets filled with a placeholder child named after the field (an existing child of
//     that name is reused) holding that component; a field of a game script type that the object itself holds gets
//     that script. Arrays and lists stay empty. This nests at most 4 levels of field-made children. A script that the
//     game's code adds with AddComponent keeps Unity's defaults.
//   - Objects made with new GameObject() are plain: Find and GetComponent answer null as in Unity.
//   - Any script made by AddComponent gets Unity's serializer defaults first: null serialized arrays and lists
//     become empty, null serialized [Serializable] class fields of the game get a new instance.
//
// Scenes: every scene loads as Unity's default new scene, a "Main Camera" (tagged MainCamera, with an AudioListener),
// then the roots that the host registered for its name. Terrain.activeTerrain answers a flat blank terrain when the
// scene has none (the map's terrain is art).
using System;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static void RegisterScene(string sceneName, Action createRoots)
        {
            Scenes.Register(sceneName, createRoots);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++) World.RunFrame();
        }

        public static void Reset()
        {
            World.Reset();
            InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitRequested = false;
        }

        public static float FrameStep
        {
            get { return World.FrameStep; }
            set { World.FrameStep = value > 0f ? value : World.FrameStep; }
        }

        public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool QuitRequested { get; internal set; }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) Input.s_HostKeys.Add(key);
            else Input.s_HostKeys.Remove(key);
        }

        public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

        public static Vector3 MousePosition
        {
            get { return Input.s_HostMouse; }
            set { Input.s_HostMouse = value; }
        }

        public static void SetAxis(string axisName, float value) { Input.s_HostAxes[axisName] = value; }

        public static void SetTouches(params Touch[] touches) { Input.s_HostTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        public static void SendApplicationFocus(bool focus) { World.SendToAll("OnApplicationFocus", focus); }
    }
}
