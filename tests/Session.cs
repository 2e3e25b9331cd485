using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using GameServer;
using Xunit;

/// <summary>
/// The game as a player runs it from the README: the stand-in servers (in this process) with the example input,
/// or with one made from it, and the game (start/) as a child process driven through the host's commands.
/// </summary>
public sealed class Session : IDisposable
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public readonly Host Servers;
    readonly StringBuilder serverLog = new StringBuilder();
    readonly Process game;
    readonly StringBuilder output = new StringBuilder();

    /// <summary>
    /// The game's saved files (UNITY_PERSISTENT_DATA_PATH): GamePlayerPrefs' file is prefs.dat there.
    /// </summary>
    public readonly string DataPath;

    /// <summary>
    /// Starts the servers (changeInput rewrites the example's text first) and the game; savedPrefs, when given, is
    /// what the game finds saved from an earlier run (GamePlayerPrefs' file: a "key\tvalue" line a setting).
    /// </summary>
    public Session(Func<string, string> changeInput = null, string savedPrefs = null)
    {
        string input = Path.Combine(Root, "stubs", "GameServer", "example.json");
        if (changeInput != null)
        {
            // Beside the example, so that it names the same certificate.
            string changed = Path.Combine(Root, "stubs", "GameServer", "test-input.json");
            File.WriteAllText(changed, changeInput(File.ReadAllText(input)));
            input = changed;
        }
        Servers = Host.Start(input, new LogWriter(serverLog));

        ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --no-build --project \"" + Path.Combine(Root, "start") + "\"");
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        start.Environment["UNITY_WWW_TRUSTED_CERT"] = Servers.CertificatePath;
        // The machine's language chooses the game's texts: the tests read them in the game's own language,
        // Chinese, whatever the machine's.
        start.Environment["LC_ALL"] = "zh_CN.UTF-8";
        string data = Path.Combine(Path.GetTempPath(), "tank-tests-" + Guid.NewGuid());
        if (savedPrefs != null)
        {
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "prefs.dat"), savedPrefs);
        }
        start.Environment["UNITY_PERSISTENT_DATA_PATH"] = data;
        DataPath = data;
        game = Process.Start(start);
        game.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
        game.BeginOutputReadLine();
    }

    /// <summary>
    /// One of the host's commands (click, type, press, drag, release, keydown, keyup, frames, dump).
    /// </summary>
    public void Do(string command)
    {
        game.StandardInput.WriteLine(command);
    }

    /// <summary>
    /// Dumps the screen until a dump shows what is wanted; that dump.
    /// </summary>
    public string WaitFor(Func<string, bool> seen, double seconds = 20)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            Do("dump");
            Thread.Sleep(300);
            string dump = LastDump();
            if (dump != null && seen(dump))
                return dump;
        }
        throw new TimeoutException("not seen in " + seconds + " s; last screen:\n" + LastDump());
    }

    public string WaitFor(string text, double seconds = 20)
    {
        return WaitFor(screen => screen.Contains(text), seconds);
    }

    string LastDump()
    {
        lock (output)
        {
            string all = output.ToString();
            int end = all.LastIndexOf("(end of dump)", StringComparison.Ordinal);
            if (end < 0)
                return null;
            int start = all.LastIndexOf("(end of dump)", end - 1, StringComparison.Ordinal);
            return all.Substring(start < 0 ? 0 : start, end - (start < 0 ? 0 : start));
        }
    }

    /// <summary>
    /// What the game has printed so far.
    /// </summary>
    public string Output
    {
        get { lock (output) return output.ToString(); }
    }

    /// <summary>
    /// Where the servers' log stands now: WaitForRequest looks only at what comes after a mark.
    /// </summary>
    public int Mark()
    {
        lock (serverLog) return serverLog.Length;
    }

    /// <summary>
    /// Waits for the servers to print a request holding all the texts (a Message class's name, its fields
    /// as JSON) after the mark; that line.
    /// </summary>
    public string WaitForRequest(int mark, params string[] texts)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 15)
        {
            string log;
            lock (serverLog) log = serverLog.ToString(mark, serverLog.Length - mark);
            foreach (string line in log.Split('\n'))
                if (Array.TrueForAll(texts, t => line.Contains(t)))
                    return line;
            Thread.Sleep(100);
        }
        string all;
        lock (serverLog) all = serverLog.ToString(mark, serverLog.Length - mark);
        throw new TimeoutException("no request with " + string.Join(", ", texts) + " in 15 s; the servers got:\n" + all);
    }

    /// <summary>
    /// What the servers have printed since the mark, as it stands now (e.g. that no request came).
    /// </summary>
    public string ServerLogSince(int mark)
    {
        lock (serverLog) return serverLog.ToString(mark, serverLog.Length - mark);
    }

    /// <summary>
    /// Sends what a person would type on the servers' standard input (e.g. "gate {...}", "battle {...}").
    /// </summary>
    public void ServerSays(string line)
    {
        Servers.Command(line);
    }

    /// <summary>
    /// The server list, the example's server and the start button: the lobby.
    /// </summary>
    public string ToLobby()
    {
        WaitFor("UIIPServerData");
        Do("click UI Root/UIIPServer/tab_ref/UIIPServerData");
        WaitFor("UIStart");
        Do("click UI Root/UIStart/onStart");
        return WaitFor("lb_tankName: \"");
    }

    /// <summary>
    /// The lobby once its pop-ups are closed with the top bar's back button: with the example, the seven-day login
    /// board opens by itself six seconds after login, then the daily tasks and the reward boxes, each six seconds
    /// after the lobby shows again.
    /// </summary>
    public string ToSettledLobby()
    {
        ToLobby();
        foreach (string popUp in new[] { "    UIActivitySevenDays", "    UITaskSummary", "    UIOpenBox" })
        {
            WaitFor(popUp);
            Do("click UI Root/UIPlayerBasicProp/backBtn");
            WaitFor(screen => screen.Contains("lb_tankName: \"") && !screen.Contains(popUp));
        }
        return WaitFor("lb_tankName: \"");
    }

    public void Dispose()
    {
        try
        {
            Do("quit");
            if (!game.WaitForExit(5000))
                game.Kill(true);
        }
        catch (InvalidOperationException)
        {
        }
        catch (IOException)
        {
        }
        Servers.Dispose();
    }

    sealed class LogWriter : TextWriter
    {
        readonly StringBuilder log;

        public LogWriter(StringBuilder log)
        {
            this.log = log;
        }

        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void Write(char value)
        {
            lock (log) log.Append(value);
        }

        public override void Write(string value)
        {
            lock (log) log.Append(value);
        }
    }
}

/// <summary>
/// One login to the lobby, its pop-up closed, that the tests of a class share (xunit's class fixture): each test
/// goes on from the screen the one before left, so a test returns to the lobby when it is done.
/// </summary>
public sealed class Lobby : IDisposable
{
    public readonly Session Game = new Session();

    public Lobby()
    {
        Game.ToSettledLobby();
    }

    public void Dispose()
    {
        Game.Dispose();
    }
}
