// The host's part of the game: what Unity's player and the scene files do and no more. It registers the
// root scripts of each scene (by their script names, as a scene file names them), loads the first scene
// ("Launcher") and runs the frame loop. Commands on standard input let a person play:
//   click <object path>        sends OnClick to the active object at that path (e.g. "UI Root/UILogin/btnStart")
//   type <object path> <text>  puts text into the UIInput there (its onChange runs), then submits it; the text may
//                              hold spaces (the path is the shortest one, up to a space, that names an input)
//                              or be empty (`type <object path>` empties the field)
//   press <object path>        presses the object and holds it (OnPress(true)), e.g. a "+" button that repeats
//   drag <object path> <dx> <dy>
//                              presses the object (unless it is held already) and drags it by dx, dy screen pixels
//                              over five frames (OnDragStart, OnDrag), still holding it: the joystick, a slider
//   release                    lets go of what press or drag holds (OnPress(false), OnDragEnd after a drag)
//   keydown <key> / keyup <key>
//                              holds or lets go of a key (Unity's KeyCode names: W, A, S, D, Space, Mouse0 ...),
//                              as Input.GetKey/GetKeyDown/GetKeyUp see it from the next frame
//   frames <n>                 runs n frames at once
//   dump                       prints the active objects with the texts of their labels, then a line "(end of dump)"
//   quit                       ends the program
// A path names objects from a root down, as GameObject.Find does; "name#n" in it takes the n-th (from 1) of the
// active objects of that name at that level (e.g. "UI Root/UIIPServer/tab_ref/UIIPServerData#2").
// Between commands the frame loop runs in real time (one frame per frame step).
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    static readonly Assembly game = Assembly.Load("Assembly-CSharp");

    static Type Script(string name)
    {
        Type t = game.GetType(name);
        if (t == null)
            throw new InvalidOperationException("the game has no script " + name);
        return t;
    }

    /// <summary>
    /// The scenes' root scripts, as the game's scene files hold them.
    /// </summary>
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene("Launcher", () =>
        {
            new GameObject("SDKManager").AddComponent(Script("SDKManager"));

            GameObject init = new GameObject("Initialize");
            Component initialize = init.AddComponent(Script("Initialize"));
            GameObject updater = new GameObject("GameUpdater");
            updater.transform.parent = init.transform;
            Component gameUpdater = updater.AddComponent(Script("GameUpdater"));
            Script("Initialize").GetField("gameUpdater").SetValue(initialize, gameUpdater);

            GameObject loading = new GameObject("UILoadingStupid");
            Component stupid = loading.AddComponent(Script("UILoadingStupid"));
            Wire(stupid, loading, "m_progressBar", typeof(UIProgressBar));
            Wire(stupid, loading, "m_tip", typeof(UILabel));
            Wire(stupid, loading, "downloadHint", typeof(UILabel));
            Wire(stupid, loading, "lblGameCenter", typeof(UILabel));
        });
        EngineHost.RegisterScene("Login", () =>
        {
            new GameObject("SystemLoader").AddComponent(Script("SystemLoader"));
        });
        foreach (string map in MapScenes)
            EngineHost.RegisterScene(map, BattleScene);
        EngineHost.RegisterScene("Guide", BattleScene);
    }

    /// <summary>
    /// The battle maps of the build: the scene names that the Map table's Scenes column gives.
    /// </summary>
    public static readonly string[] MapScenes = { "Map01" };

    /// <summary>
    /// What a battle scene holds for the game's code (the terrain and the rest of the map are art): the battle
    /// settings (BattleEnv), the ground type (SceneTexture) and the AI's strategy points, each able to fire on the
    /// others, and BattleGuideScene with the named points that the guides' steps look up (in the training scene "Guide"
    /// and on the maps of the guided battles, Battlefield 7 and 2). Positions lie on the blank 1000 x 1000 terrain.
    /// </summary>
    static void BattleScene()
    {
        new GameObject("BattleEnv").AddComponent(Script("BattleEnv"));
        new GameObject("SceneTexture").AddComponent(Script("SceneTexture"));

        Type pointType = Script("SceneStragyPoint");
        Vector3[] points = { new Vector3(300, 0, 300), new Vector3(500, 0, 500), new Vector3(700, 0, 700) };
        Array all = Array.CreateInstance(pointType, points.Length);
        for (int i = 0; i < points.Length; i++)
        {
            GameObject go = new GameObject("StragyPoint" + (i + 1));
            go.transform.position = points[i];
            all.SetValue(go.AddComponent(pointType), i);
        }
        for (int i = 0; i < points.Length; i++)
        {
            Array others = Array.CreateInstance(pointType, points.Length - 1);
            for (int j = 0, k = 0; j < points.Length; j++)
                if (j != i)
                    others.SetValue(all.GetValue(j), k++);
            pointType.GetField("attackableSSP").SetValue(all.GetValue(i), others);
        }

        GameObject scene = new GameObject("BattleGuideScene");
        Component guideScene = scene.AddComponent(Script("BattleGuideScene"));
        string[] names = { "birthPos", "birthPos1", "birthPos2", "birthPos3", "lookat1", "lookat2", "move1", "move2",
            "moveAI1", "movePoint1", "movePoint2", "movePoint3", "movePoint4" };
        Type objectType = Script("BattleGuideScene+BattleGuideObject");
        Array objects = Array.CreateInstance(objectType, names.Length);
        for (int i = 0; i < names.Length; i++)
        {
            GameObject point = new GameObject(names[i]);
            point.transform.parent = scene.transform;
            point.transform.position = new Vector3(450 + 20 * (i % 5), 0, 450 + 20 * (i / 5));
            object entry = Activator.CreateInstance(objectType);
            objectType.GetField("name").SetValue(entry, names[i]);
            objectType.GetField("gameObject").SetValue(entry, point);
            objects.SetValue(entry, i);
        }
        guideScene.GetType().GetField("sceneObjects").SetValue(guideScene, objects);
    }

    /// <summary>
    /// A widget child that the scene gives a script's field.
    /// </summary>
    static void Wire(Component script, GameObject parent, string field, Type widget)
    {
        GameObject child = new GameObject(field);
        child.transform.parent = parent.transform;
        script.GetType().GetField(field).SetValue(script, child.AddComponent(widget));
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Launcher");

        BlockingCollection<string> commands = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Add(line);
            commands.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();

        while (!EngineHost.QuitRequested)
        {
            string line;
            if (commands.TryTake(out line, (int)(EngineHost.FrameStep * 1000)))
            {
                if (!Run(line.Trim()))
                    break;
            }
            else
            {
                EngineHost.RunFrames(1);
            }
        }
    }

    /// <summary>
    /// Runs one command; false ends the program.
    /// </summary>
    public static bool Run(string line)
    {
        if (line.Length == 0)
            return true;
        string[] parts = line.Split(new[] { ' ' }, 2);
        string rest = parts.Length > 1 ? parts[1] : string.Empty;
        switch (parts[0])
        {
            case "quit":
                return false;
            case "frames":
                EngineHost.RunFrames(int.Parse(rest));
                break;
            case "click":
                {
                    GameObject go = Find(rest);
                    if (go != null)
                        UICamera.Notify(go, "OnClick", null);
                }
                break;
            case "type":
                {
                    GameObject go = null;
                    UIInput input = null;
                    int split = -1;
                    while (input == null && split < rest.Length)
                    {
                        split = rest.IndexOf(' ', split + 1);
                        if (split < 0)
                            split = rest.Length;
                        go = FindPath(rest.Substring(0, split));
                        input = go != null ? go.GetComponent<UIInput>() : null;
                    }
                    if (input == null)
                    {
                        Console.WriteLine("no input at " + rest);
                        break;
                    }
                    input.value = split < rest.Length ? rest.Substring(split + 1) : string.Empty;
                    UICamera.Notify(go, "OnSubmit", null);
                }
                break;
            case "press":
                {
                    GameObject go = Find(rest);
                    if (go != null)
                        UICamera.HostPress(go, true);
                }
                break;
            case "drag":
                {
                    string[] words = rest.Split(' ');
                    float dx, dy;
                    if (words.Length < 3 || !float.TryParse(words[words.Length - 2], out dx) || !float.TryParse(words[words.Length - 1], out dy))
                    {
                        Console.WriteLine("drag <path> <dx> <dy>");
                        break;
                    }
                    GameObject go = Find(string.Join(" ", words, 0, words.Length - 2));
                    if (go == null)
                        break;
                    if (UICamera.hostPressed != go)
                        UICamera.HostPress(go, true);
                    for (int i = 0; i < 5; i++)
                    {
                        UICamera.HostDrag(new Vector2(dx / 5, dy / 5));
                        EngineHost.RunFrames(1);
                    }
                }
                break;
            case "release":
                UICamera.HostPress(null, false);
                break;
            case "keydown":
            case "keyup":
                {
                    KeyCode key;
                    if (Enum.TryParse(rest, true, out key))
                        EngineHost.SetKey(key, parts[0] == "keydown");
                    else
                        Console.WriteLine("no key named " + rest);
                }
                break;
            case "dump":
                Console.Write(Dump());
                Console.WriteLine("(end of dump)");
                break;
            default:
                Console.WriteLine("commands: click <path>, type <path> <text>, press <path>, drag <path> <dx> <dy>, release, keydown <key>, keyup <key>, frames <n>, dump, quit");
                break;
        }
        return true;
    }

    static GameObject Find(string path)
    {
        GameObject go = FindPath(path);
        if (go == null)
            Console.WriteLine("no active object at " + path);
        return go;
    }

    /// <summary>
    /// The active object at a path, as GameObject.Find finds it; "name#n" takes the n-th of that name at its level
    /// (the part of the path above the first such name is found as GameObject.Find finds it).
    /// </summary>
    public static GameObject FindPath(string path)
    {
        if (path.IndexOf('#') < 0)
            return GameObject.Find(path);
        string[] names = path.Split('/');
        int first = Array.FindIndex(names, n => n.IndexOf('#') >= 0);
        System.Collections.Generic.List<Transform> level = new System.Collections.Generic.List<Transform>();
        GameObject above = first > 0 ? GameObject.Find(string.Join("/", names, 0, first)) : null;
        if (first > 0 && above == null)
            return null;
        if (above != null)
            foreach (Transform child in above.transform)
                level.Add(child);
        else
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                level.Add(root.transform);
        Transform found = null;
        for (int depth = first; depth < names.Length; depth++)
        {
            string name = names[depth];
            int nth = 1;
            int hash = name.LastIndexOf('#');
            if (hash >= 0 && int.TryParse(name.Substring(hash + 1), out nth))
                name = name.Substring(0, hash);
            found = null;
            foreach (Transform t in level)
            {
                if (t.name == name && t.gameObject.activeInHierarchy && --nth == 0)
                {
                    found = t;
                    break;
                }
            }
            if (found == null)
                return null;
            level.Clear();
            for (int i = 0; i < found.childCount; i++)
                level.Add(found.GetChild(i));
        }
        return found.gameObject;
    }

    /// <summary>
    /// The active objects, one per line and indented by depth, with their labels' texts.
    /// </summary>
    public static string Dump()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            Dump(root.transform, 0, sb);
        return sb.ToString();
    }

    static void Dump(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf)
            return;
        sb.Append(' ', depth * 2).Append(t.name);
        // Only looks: GetComponent on a placeholder would add a missing label.
        UILabel[] labels = t.GetComponents<UILabel>();
        if (labels.Length > 0)
            sb.Append(": \"").Append(labels[0].text).Append('"');
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            Dump(t.GetChild(i), depth + 1, sb);
    }
}
