using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using GameServer;
using Xunit;

/// <summary>
/// The program's start and its first job, as a player runs it: the game (start/) from its first
/// scene through the sign-in, the login server and the gate to the lobby, against the stand-in
/// servers. Each test runs the game as its own process, as the README starts it.
/// </summary>
public class LoginTests
{
    static readonly string Root = FindRoot();

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "src", "Assembly-CSharp.csproj")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    /// <summary>
    /// The game, driven through the host's commands.
    /// </summary>
    sealed class Player : IDisposable
    {
        readonly Process game;
        readonly StringBuilder output = new StringBuilder();

        public Player(Host servers)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "run --no-build --project \"" + Path.Combine(Root, "start") + "\"");
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.Environment["UNITY_WWW_TRUSTED_CERT"] = servers.CertificatePath;
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "tank-tests-" + Guid.NewGuid());
            game = Process.Start(start);
            game.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            game.BeginOutputReadLine();
        }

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
        }
    }

    /// <summary>
    /// The stand-in servers with the example input, or with one made from it (beside the example,
    /// so it names the same certificate).
    /// </summary>
    static Host Servers(Func<string, string> changeInput = null)
    {
        string input = Path.Combine(Root, "stubs", "GameServer", "example.json");
        if (changeInput != null)
        {
            string changed = Path.Combine(Root, "stubs", "GameServer", "test-input.json");
            File.WriteAllText(changed, changeInput(File.ReadAllText(input)));
            input = changed;
        }
        return Host.Start(input, TextWriter.Null);
    }

    static void PickTheServer(Player player)
    {
        player.WaitFor(screen => screen.Contains("UIIPServerData"));
        player.Do("click UI Root/UIIPServer/tab_ref/UIIPServerData");
        player.WaitFor(screen => screen.Contains("UIStart"));
    }

    [Fact]
    public void The_player_reaches_the_lobby_with_the_gold_and_tank_the_server_gave()
    {
        using (Host servers = Servers())
        using (Player player = new Player(servers))
        {
            PickTheServer(player);
            player.Do("click UI Root/UIStart/onStart");
            string lobby = player.WaitFor(screen => screen.Contains("lb_tankName: \"M4"));

            Assert.Contains("    UIMain: \"\"", lobby);
            Assert.Contains("goldLabel: \"1200\"", lobby);
            Assert.Contains("coinLabel: \"35000\"", lobby);
        }
    }

    [Fact]
    public void A_refused_sign_in_shows_the_sign_in_servers_message_and_goes_no_further()
    {
        using (Host servers = Servers(input => input.Replace(
            "\"POST /api/login_with_device\", \"send\": { \"status\": 200, \"json\": { \"id\": \"stand-in-player-1\" } }",
            "\"POST /api/login_with_device\", \"send\": { \"status\": 200, \"json\": { \"message\": \"wrong password\" } }")))
        using (Player player = new Player(servers))
        {
            player.WaitFor(screen => screen.Contains("msg: \"wrong password\""));
            Thread.Sleep(1000);
            player.WaitFor(screen => !screen.Contains("UIIPServer"));
        }
    }

    [Fact]
    public void A_server_in_maintenance_does_not_let_the_player_in()
    {
        using (Host servers = Servers(input => input.Replace("\"st\": 1", "\"st\": 4")))
        using (Player player = new Player(servers))
        {
            PickTheServer(player);
            player.Do("click UI Root/UIStart/onStart");
            string screen = player.WaitFor(s => s.Contains("MessageLittleWindow: \"服务器维护中\""));
            Assert.DoesNotContain("SocketManager", screen);
        }
    }

    [Fact]
    public void A_login_reply_that_never_comes_ends_in_the_time_out_message()
    {
        using (Host servers = Servers(input => input.Replace("\"on\": [\"gate:PlayerLoginReq\", \"gate:CreateRoleReq\"]", "\"on\": \"gate:CreateRoleReq\"")))
        using (Player player = new Player(servers))
        {
            PickTheServer(player);
            player.Do("click UI Root/UIStart/onStart");
            string screen = player.WaitFor(s => s.Contains("msg: \"LOGIN_TIME_OUT\""), 40);
            Assert.DoesNotContain("UIMain", screen);
        }
    }
}
