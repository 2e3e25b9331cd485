// The host's part of the game: what Unity's player and the scene files do and no more. It registers the
// root scripts of each scene (by their script names, as a scene file names them), loads the first scene
// ("Launcher") and runs the frame loop. Commands on standard input let a person play:
//   click <object path>        sends OnClick to the active object at that path (e.g. "UI Root/UILogin/btnStart")
//   type <object path> <text>  puts text into the UIInput there (its onChange runs), then submits it
//   frames <n>                 runs n frames at once
//   dump                       prints the active objects with the texts of their labels, then a line "(end of dump)"
//   quit                       ends the program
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
                    int split = rest.LastIndexOf(' ');
                    GameObject go = split > 0 ? Find(rest.Substring(0, split)) : null;
                    UIInput input = go != null ? go.GetComponent<UIInput>() : null;
                    if (input == null)
                    {
                        Console.WriteLine("no input at " + rest);
                        break;
                    }
                    input.value = rest.Substring(split + 1);
                    UICamera.Notify(go, "OnSubmit", null);
                }
                break;
            case "dump":
                Console.Write(Dump());
                Console.WriteLine("(end of dump)");
                break;
            default:
                Console.WriteLine("commands: click <path>, type <path> <text>, frames <n>, dump, quit");
                break;
        }
        return true;
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
            Console.WriteLine("no active object at " + path);
        return go;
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
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
            sb.Append(": \"").Append(label.text).Append('"');
        sb.Append('\n');
        for (int i = 0; i < t.childCount; i++)
            Dump(t.GetChild(i), depth + 1, sb);
    }
}
