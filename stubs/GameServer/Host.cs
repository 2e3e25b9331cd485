// Stand-in for the game's servers (not rebuilt; a plain stand-in): starts the login, gate, battle and HTTP(S) sign-in
// servers from the input file, answers requests from its rules, and takes replies typed as commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

namespace GameServer
{
    /// <summary>The input file has errors (each names where), or a port cannot be opened.</summary>
    public sealed class StartException : Exception
    {
        public readonly IList<string> Errors;

        public StartException(IList<string> errors)
            : base(string.Join(Environment.NewLine, errors))
        {
            Errors = errors;
        }
    }

    public sealed class Host : IDisposable
    {
        readonly LineLog log;
        readonly object rulesLock = new object();
        InputFile input;
        LoginServer login;
        MessageServer gate, battle;
        HttpSignIn http, https;

        public const string Help =
            "commands (one a line):\n" +
            "  gate <reply>        send to every open gate connection; <reply> is {\"type\":\"ResourceChangeRsp\",\"fields\":{...}} or an array of them\n" +
            "  battle <reply>      the same for the battle server\n" +
            "  login <json>        send the JSON text to every open login-server connection, e.g. login {\"m\":4,\"uid\":1,...}\n" +
            "  close gate|battle|login|all   close those connections\n" +
            "  list                the open connections\n" +
            "  reload              read the input file's rules again (ports stay)\n" +
            "  help | quit";

        Host(TextWriter output)
        {
            log = new LineLog(output);
        }

        public string InputPath
        {
            get { return input.FilePath; }
        }

        /// <summary>The HTTPS certificate (PEM) the client is to trust; null when HTTPS is off.</summary>
        public string CertificatePath { get; private set; }

        public int LoginPort { get { return login == null ? 0 : login.Port; } }
        public int GatePort { get { return gate == null ? 0 : gate.Port; } }
        public int BattlePort { get { return battle == null ? 0 : battle.Port; } }
        public int HttpPort { get { return http == null ? 0 : http.Port; } }
        public int HttpsPort { get { return https == null ? 0 : https.Port; } }

        /// <summary>Reads the input file and opens every port it names; prints to output. Throws StartException.</summary>
        public static Host Start(string inputPath, TextWriter output)
        {
            List<string> errors = new List<string>();
            InputFile f = InputFile.Load(inputPath, errors);
            if (f == null)
                throw new StartException(errors);
            Host h = new Host(output);
            h.input = f;
            try
            {
                h.Open();
            }
            catch (Exception e) when (e is SocketException || e is IOException || e is UnauthorizedAccessException || e is System.Security.Cryptography.CryptographicException)
            {
                h.Dispose();
                throw new StartException(new[] { e.Message });
            }
            return h;
        }

        void Open()
        {
            IPAddress address = Address(input.Host);
            log.Plain("Stand-in servers (a plain stand-in, not the game's servers); input " + input.FilePath);
            if (MessageCatalog.Clashes.Count == 0)
                log.Plain(string.Format("  {0} Message classes by (major, minor), no clashes", MessageCatalog.Count));
            else
            {
                log.Plain(string.Format("  {0} Message classes by (major, minor); clashes:", MessageCatalog.Count));
                foreach (string c in MessageCatalog.Clashes)
                    log.Plain("    " + c);
            }
            if (input.Login.Enabled)
            {
                login = new LoginServer(this, log, address, input.Login.Port);
                Listen(() => login.Start(), "login", address, input.Login.Port);
                log.Plain(string.Format("  login  {0}:{1}  (the login \"IP\" server; the game connects to ipserver.example:10002)", address, login.Port));
            }
            if (input.Gate.Enabled)
            {
                gate = new MessageServer(ServerKind.Gate, this, log, address, input.Gate.Port);
                Listen(() => gate.Start(), "gate", address, input.Gate.Port);
                log.Plain(string.Format("  gate   {0}:{1}", address, gate.Port));
            }
            if (input.Battle.Enabled)
            {
                battle = new MessageServer(ServerKind.Battle, this, log, address, input.Battle.Port);
                Listen(() => battle.Start(), "battle", address, input.Battle.Port);
                log.Plain(string.Format("  battle {0}:{1}", address, battle.Port));
            }
            if (input.Http.Enabled)
            {
                http = new HttpSignIn(this, log, address, input.Http.Port, null);
                Listen(() => http.Start(), "http", address, input.Http.Port);
                log.Plain(string.Format("  http   {0}:{1}  (http://localhost:{1}/api/auth, /api/reg, /api/req_reset_password)", address, http.Port));
            }
            if (input.Https.Enabled)
            {
                bool made;
                X509Certificate2 cert = Certificate.LoadOrCreate(input.CertPath, input.KeyPath, input.CertHost, out made);
                CertificatePath = input.CertPath;
                https = new HttpSignIn(this, log, address, input.Https.Port, cert);
                Listen(() => https.Start(), "https", address, input.Https.Port);
                log.Plain(string.Format("  https  {0}:{1}  (https://{2}/api/auth1, /api/login_with_device)", address, https.Port, input.CertHost));
                log.Plain(string.Format("  certificate for {0} ({1}): {2}", input.CertHost, made ? "made now" : "kept from an earlier start", CertificatePath));
                log.Plain("  UNITY_WWW_TRUSTED_CERT=" + CertificatePath);
            }
            log.Plain(string.Format("  {0} rule(s). Type \"help\" for the commands.", input.Rules.Count));
        }

        static void Listen(Action start, string name, IPAddress address, int port)
        {
            try
            {
                start();
            }
            catch (SocketException e)
            {
                throw new IOException(string.Format("{0}: cannot listen on {1}:{2}: {3}", name, address, port, e.Message), e);
            }
        }

        static IPAddress Address(string host)
        {
            IPAddress a;
            if (IPAddress.TryParse(host, out a))
                return a;
            IPAddress[] all = Dns.GetHostAddresses(host);
            a = all.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork) ?? all.FirstOrDefault();
            if (a == null)
                throw new IOException("host " + host + " has no address");
            return a;
        }

        List<KeyValuePair<Rule, Reply>> Pick(Request req)
        {
            List<KeyValuePair<Rule, Reply>> picked = new List<KeyValuePair<Rule, Reply>>();
            bool matched = false;
            lock (rulesLock)
            {
                foreach (Rule rule in input.Rules)
                {
                    if (!rule.TryFire(req))
                        continue;
                    matched = true;
                    foreach (Reply r in rule.Send)
                        picked.Add(new KeyValuePair<Rule, Reply>(rule, r));
                    if (!rule.Continue)
                        break;
                }
            }
            if (!matched)
                picked = null;
            return picked;
        }

        /// <summary>Sends the replies of the rules that match the request, in order, on the connection it came on.</summary>
        public void Answer(Request req, Connection c)
        {
            List<KeyValuePair<Rule, Reply>> picked = Pick(req);
            if (picked == null)
            {
                log.Line(c.Name, "no rule answers this");
                return;
            }
            if (picked.Count == 0)
                log.Line(c.Name, "answered with nothing (the matching rule sends nothing)");
            foreach (KeyValuePair<Rule, Reply> p in picked)
                c.Send(p.Value.Body, p.Value.DelayMs, p.Value.Label + " " + p.Value.Text + " (rules[" + p.Key.Index + "])");
        }

        /// <summary>The reply of the first rule that matches an HTTP request, or null.</summary>
        public Reply AnswerHttp(Request req, string name)
        {
            List<KeyValuePair<Rule, Reply>> picked = Pick(req);
            if (picked == null || picked.Count == 0)
                return null;
            return picked[0].Value;
        }

        TcpServer Server(string word)
        {
            switch (word)
            {
                case "gate": return gate;
                case "battle": return battle;
                case "login": return login;
                default: return null;
            }
        }

        /// <summary>Runs one command line (see Help); false for quit.</summary>
        public bool Command(string line)
        {
            line = (line ?? string.Empty).Trim();
            if (line.Length == 0)
                return true;
            int space = line.IndexOfAny(new[] { ' ', '\t' });
            string word = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
            switch (word)
            {
                case "quit":
                case "exit":
                    return false;
                case "help":
                    log.Plain(Help);
                    return true;
                case "list":
                    foreach (TcpServer s in new TcpServer[] { login, gate, battle })
                    {
                        if (s == null)
                            continue;
                        List<Connection> open = s.Open();
                        log.Line("stdin", s.Kind.ToString().ToLowerInvariant() + ": " + (open.Count == 0 ? "no open connection" : string.Join(", ", open.Select(c => c.Name + " (" + c.Remote + ")"))));
                    }
                    return true;
                case "reload":
                    {
                        List<string> errors = new List<string>();
                        InputFile f = InputFile.Load(input.FilePath, errors);
                        if (f == null)
                        {
                            log.Line("stdin", "reload failed, the old rules stay:");
                            foreach (string e in errors)
                                log.Plain("  " + e);
                            return true;
                        }
                        lock (rulesLock)
                        {
                            input.Rules = f.Rules;
                        }
                        log.Line("stdin", "reloaded: " + f.Rules.Count + " rule(s)");
                        return true;
                    }
                case "close":
                    {
                        string which = rest.ToLowerInvariant();
                        if (which != "gate" && which != "battle" && which != "login" && which != "all")
                        {
                            log.Line("stdin", "close gate|battle|login|all");
                            return true;
                        }
                        foreach (string w in which == "all" ? new[] { "login", "gate", "battle" } : new[] { which })
                        {
                            TcpServer s = Server(w);
                            if (s != null)
                                foreach (Connection c in s.Open())
                                    c.Close("closed by command");
                        }
                        return true;
                    }
                case "gate":
                case "battle":
                case "login":
                    Send(word, rest);
                    return true;
                default:
                    log.Line("stdin", "unknown command \"" + word + "\" (\"help\" lists the commands)");
                    return true;
            }
        }

        void Send(string word, string rest)
        {
            TcpServer s = Server(word);
            if (s == null)
            {
                log.Line("stdin", "the " + word + " server is off");
                return;
            }
            if (rest.Length == 0)
            {
                log.Line("stdin", word == "login" ? "login <json>" : word + " {\"type\":\"...\",\"fields\":{...}}");
                return;
            }
            List<Reply> replies = new List<Reply>();
            List<string> errors = new List<string>();
            try
            {
                using (JsonDocument d = JsonDocument.Parse(rest, InputFile.ReadOptions))
                {
                    if (word == "login")
                    {
                        string text = JsonSerializer.Serialize(d.RootElement, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                        replies.Add(new Reply { Server = ServerKind.Login, Label = "json", Text = text, Body = Encoding.UTF8.GetBytes(text) });
                    }
                    else if (d.RootElement.ValueKind == JsonValueKind.Array)
                    {
                        int i = 0;
                        foreach (JsonElement el in d.RootElement.EnumerateArray())
                        {
                            Reply r = Reply.Parse(s.Kind, el, word + "[" + i + "]", errors);
                            if (r != null)
                                replies.Add(r);
                            i++;
                        }
                    }
                    else
                    {
                        Reply r = Reply.Parse(s.Kind, d.RootElement, word, errors);
                        if (r != null)
                            replies.Add(r);
                    }
                }
            }
            catch (JsonException e)
            {
                errors.Add("not JSON: " + e.Message);
            }
            if (errors.Count > 0)
            {
                log.Line("stdin", "nothing sent:");
                foreach (string e in errors)
                    log.Plain("  " + e);
                return;
            }
            List<Connection> open = s.Open();
            if (open.Count == 0)
            {
                log.Line("stdin", "no open " + word + " connection; nothing sent");
                return;
            }
            foreach (Connection c in open)
                foreach (Reply r in replies)
                    c.Send(r.Body, r.DelayMs, r.Label + " " + r.Text + " (typed)");
        }

        public void Dispose()
        {
            if (login != null)
                login.Stop();
            if (gate != null)
                gate.Stop();
            if (battle != null)
                battle.Stop();
            if (http != null)
                http.Stop();
            if (https != null)
                https.Stop();
        }
    }
}
